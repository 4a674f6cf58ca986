// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a slider is a progress bar.
public class UISlider : UIProgressBar
{
}
