/*
 * IsSet tells an assigned null apart from a value never set.
 */
namespace Logic.Helpers;

public class LazyText
{
	public string? Value { get; private set; }
	public bool IsSet { get; private set; }
	
	public void SetValue(string? value)
	{
		Value = value;
		IsSet = true;
	}
}
