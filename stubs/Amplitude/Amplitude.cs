// Stand-in for the Amplitude analytics SDK: records nothing.
public class Amplitude
{
	public static readonly Amplitude Instance = new Amplitude();

	public bool logging;

	public void init(string apiKey) { }
}
