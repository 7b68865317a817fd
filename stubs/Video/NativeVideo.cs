// Stand-in for the native video player plug-in: no video is played, so none is ever playing.
using UnityEngine;

public class NativeVideo
{
    private static readonly NativeVideo s_instance = new NativeVideo();

    public static NativeVideo Instance { get { return s_instance; } }

    public void PlayVideo(string videoName) { Debug.Log("NativeVideo: " + videoName + " (not played)"); }
    public void ShowOverlayText(string title, string text) { }
    public bool isVideoPlaying() { return false; }
    public void hide() { }
}
