using System;
using RG.Common;
using Custom.UFE;
using UnityEngine;

/// <summary>
/// Will manualy play playlist audio source
/// Sound that will play when page/screen is active
/// </summary>
public class AudioPlaylistController : MonoBehaviour {
	/// <summary>
	/// The m_path will have a sound grp for the zombies
	/// </summary>
	private const string m_path = "11_Audio/Menu/";	
	
	/// <summary>
	/// Zombie Js names wont get any taunt sound names
	/// so we need to add this prefix to play taunst sounds
	/// </summary>
	private const string m_tauntPrefix = "ufz_sfx_taunt_";
	
	/// <summary>
	/// The m_curr playlist. Only change when diff.
	/// </summary>
	private string m_currPlaylist;
	public string CurrPlaylist {
		get{return m_currPlaylist;}
		set{m_currPlaylist = value;}
	}

	private string m_currClip;
	public string CurrClip {
		get{return m_currClip;}
		set{m_currClip = value;}
	}

	/// <summary>
	/// My play list controller for MA.
	/// </summary>
	public PlaylistController			m_myPlayListController;
	public PlaylistController			m_myPlayListControllerAmbient;

	private AudioLowPassFilter 			m_lowPassFilter;

	/// <summary>
	/// Determines whether is playing ambient.
	/// </summary>
	private bool						m_isPlayingAmbient = false;
	private float						m_timer = 0f;   //timer for ambient music
	private float						m_timermax = 2f; //randomly play the music within 2 and 5 secs
	private float						m_startVol;
	public float						m_percentVolChange = .5f;

	/// <summary>
	/// Load the custom audio sound group if diff. between opp. and 
	/// player type.
	/// </summary>
	private string m_playerSndGrp,m_oppSndGrp;

	void Start () 
	{
		// The loading playlist is started through MasterAudio itself, before the two controllers
		// are switched to their own playlists.
		MasterAudio.StartPlaylist("LoadingPlaylist");
		if(null != m_myPlayListController){//any starting 
			// The low pass filter must sit on the same object as the main playlist controller. If
			// it is missing, m_lowPassFilter stays null and ToggleLPFilter does nothing.
			m_lowPassFilter = m_myPlayListController.GetComponent<AudioLowPassFilter>();
		}

		m_myPlayListController.ChangePlaylist("LeagueMusic", true);
		m_myPlayListControllerAmbient.ChangePlaylist("AmbientMusic",true);
		// Read after the league playlist is set. ToggleLeagueState(true) restores this volume,
		// clamped to 1.
		m_startVol = m_myPlayListController.playlistVolume;
		// Stinger timing starts at once, first after m_timermax (2 seconds).
		m_isPlayingAmbient = true;
	}

	void Update(){
		if (m_isPlayingAmbient) {
			if (m_timer<m_timermax){
				// Unscaled time keeps stingers firing while Time.timeScale is 0.
				m_timer += Time.unscaledDeltaTime;
			}else{
				m_timer = 0;
				// This is the int overload, so the max is excluded: the next stinger comes after
				// 2, 3 or 4 seconds.
				m_timermax = UnityEngine.Random.Range(2,5);
				PlayAmbientStingers();
			}
		}
	}

	/// <summary>
	/// Plays the clip of a playlist. 
	/// Only change playlist or clip when diff.
	/// </summary>
	public  void PlayClip(string _clip, string _playList = null){
		//if we want to change play list
		if (_playList != null && _playList != m_currPlaylist) {
			// A null playlist means the current playlist name is kept.
			if(_playList == null) _playList = m_currPlaylist;
			m_currPlaylist = _playList;
			m_myPlayListController.ChangePlaylist(m_currPlaylist,true);
		}
		//onl play if diff.
		if (_clip != m_currClip) {
			m_currClip = _clip;
			m_myPlayListController.TriggerPlaylistClip(_clip);
		}
	}

	public void PlayAmbientMusic(string _clip){
		// An ambient clip is only triggered once the ambient controller has a playlist set.
		if(null != m_myPlayListControllerAmbient.PlaylistName){
			m_myPlayListControllerAmbient.TriggerPlaylistClip(_clip);
			m_isPlayingAmbient = true;
		}
	}

	/// <summary>
	/// Restarts the current clip.
	/// Used mostly in settings to restart when the volume is turned
	/// back on
	/// </summary>
	public void RestartCurrentClip()
	{
		m_myPlayListController.TriggerPlaylistClip(m_currClip);
	}

	/// <summary>
	/// Stops the curr play list.
	/// </summary>
	public void StopCurrPlayList(){
		// Cleared so the next PlayClip with the same clip is not skipped.
		m_currClip = null;
		m_myPlayListController.StopPlaylist(false);
	}

	public void StopAmbientMusic(){
		// This also stops the stingers driven from Update.
		m_isPlayingAmbient = false;
		m_myPlayListControllerAmbient.StopPlaylist(false);
	}

	public void PlayAmbientStingers(){
		MasterAudio.PlaySound("amb_stingers");//play random stingers for ambient music
	}

	/// <summary>
	/// Toggles the state of the league in UFE. 
	/// </summary>
	/// <param name="_isEnter">If set to <c>true</c> is enter.</param>
	public void ToggleLeagueState(bool _isEnter){
		// Leaving scales the current volume, so repeated exits compound: at 0.5, two exits leave
		// 0.25 of it.
		if (!_isEnter) {
			m_myPlayListController.PlaylistVolume = 
				m_myPlayListController.playlistVolume * m_percentVolChange;
			m_myPlayListControllerAmbient.PlaylistVolume = 
				m_myPlayListControllerAmbient.playlistVolume * m_percentVolChange;
		}else{
			if(m_startVol > 1f) m_startVol = 1f;
			m_myPlayListController.PlaylistVolume = m_startVol;
			m_myPlayListControllerAmbient.PlaylistVolume = m_startVol;
		}
		m_myPlayListController.UpdateMasterVolume();

	}

	/// <summary>
	/// Toggle the TV Filter only if we are in the match scene
	/// hide it in MM
	/// </summary>
	public void ToggleLPFilter(bool _toggle){
		if(null != m_lowPassFilter){
			m_lowPassFilter.enabled = _toggle;
		}
	}

	/// <summary>
	/// Loads the sound group used by each type of zombie.
	/// Each sound grp, for each zombie is made dynamic.
	/// </summary>
	/// <param name="_zombieKey">Zombie key.</param>
	/// <param name="_type">Type.</param>
	public void LoadSoundGroup(string _zombieKey, Player _type){
		// When both fighters share one group, it is kept because the other side still plays from
		// it.
		if (Player.Player1 == _type && m_playerSndGrp != m_oppSndGrp) {
			RemoveUnwantedSoundGrps(m_playerSndGrp);
		}//if we are loading an diff. type, delete prev. assocated to opp.
		if (_type == Player.Player2 && m_playerSndGrp != m_oppSndGrp) {
			RemoveUnwantedSoundGrps(m_oppSndGrp);
		}

		// Groups are named by zombie key, so an existing group is not loaded again.
		if(!MasterAudio.SoundGroupExists(_zombieKey)){
			GameObject go = Instantiate(AssetBundles.LoadResource(m_path + _zombieKey, 
			                                                      typeof(GameObject))) as GameObject;

			DynamicSoundGroup dsg = go.GetComponent<DynamicSoundGroup>();
			if(null != dsg)			{
				// The group is registered under this renamed object name, since dsg.name is the
				// GameObject's name.
				go.name = Utility.RemoveCloneTag(go.name).ToLower();
				MasterAudio.CreateNewSoundGroup(dsg, dsg.name, true);
				if(Player.Player1 == _type){
					m_playerSndGrp = dsg.name;
				}else{
					m_oppSndGrp = dsg.name;
				}
			}
			// The instance is only a template for the new group, and it is destroyed even if it
			// has no DynamicSoundGroup.
			Destroy(go);
		}else if(Player.Player1 == _type){//if we load an existing
			m_playerSndGrp = _zombieKey;
		}else{
			m_oppSndGrp = _zombieKey;
		}
	}

	public void PlayDemoSound(){
		if (null != m_playerSndGrp) {
			// Plays the "ufz_sfx_demo" variation of the player's group.
			MasterAudio.PlaySound(m_playerSndGrp,1f,null,0f,"ufz_sfx_demo");
		}
	}

	public void PlayTauntSound(string _tauntName, string grpName){
		// For example, "laugh" plays variation "ufz_sfx_taunt_laugh" in grpName.
		string tauntToPlay = m_tauntPrefix + _tauntName;
		MasterAudio.PlaySound( grpName, 1f, null, 0f, tauntToPlay );
	}

	/// <summary>
	/// Stops the zombie sound.
	/// </summary>
	/// <param name="_type">Type.</param>
	public void StopZombieSound(Player _type){
		// A shared group is not paused, since the other fighter uses it too.
		if (m_playerSndGrp == m_oppSndGrp && null != m_playerSndGrp) {
			return;
		}
		if (Player.Player1 == _type && null != m_playerSndGrp) {
			MasterAudio.PauseSoundGroup(m_playerSndGrp);
		}else if(_type == Player.Player2 && null != m_oppSndGrp) {
			MasterAudio.PauseSoundGroup(m_oppSndGrp);
		}
	}

	/// <summary>
	/// Removes the unwanted sound grps.
	/// </summary>
	/// <param name="_grpToRemove">Grp to remove.</param>
	private void RemoveUnwantedSoundGrps(string _grpToRemove){
		if (null != _grpToRemove) {
			if(MasterAudio.SoundGroupExists(_grpToRemove)){
				MasterAudio.RemoveSoundGroup(MasterAudio.GrabGroup(_grpToRemove, true).transform);
			}
		}
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy(){
		// If both slots name one group, the second call finds it already removed and skips it.
		RemoveUnwantedSoundGrps(m_playerSndGrp);
		RemoveUnwantedSoundGrps(m_oppSndGrp);
		m_myPlayListController = null;m_myPlayListControllerAmbient = null;m_lowPassFilter = null;
	}

}
