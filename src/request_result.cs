/// <summary>
/// What a finished web request hands to its request_callback: success, the answer text, or the
/// error when the server could not be reached or answered with an error.
/// </summary>
public class request_result
{
	public bool is_success;
	public string text;
	public string error;
}
