using System.Collections.Generic;

namespace Alchemy.Helpers
{
	/// <summary>
	/// Dictionary of cookie names and values
	/// </summary>
	public class CookieDictionary : Dictionary<string, string>
	{
	}
}
