// Stand-in for the iTween tweening library: no tween runs in this program, so Stop has nothing to stop.
public class iTween
{
	public static void Stop() {}
}
