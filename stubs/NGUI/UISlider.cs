// Stand-in for the NGUI UI package: UISlider, a progress bar the player can drag; it holds its value.
public class UISlider : UIProgressBar
{
}
