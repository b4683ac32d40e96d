namespace Logic.Features.Licensing.Brinetro
{
	/// <summary>
	/// Abstraction for making http requests against BrineTro registration service 
	/// </summary>
	public interface IBrinetroCommunicationClient
	{
		/// <summary>
		/// Sends the dictionary's key/value pairs to url and returns the response as text.
		/// </summary>
		Task<string> PostRequest(string url, Dictionary<string, string> data);
	}
}
