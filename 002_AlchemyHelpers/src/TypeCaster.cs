namespace Alchemy.Helpers
{
	/// <summary>
	/// Casts objects to a given type
	/// </summary>
	internal static class TypeCaster
	{
		public static T Cast<T>(object o)
		{
			// A plain cast, so it throws InvalidCastException on a mismatch, and a null only
			// passes for reference or nullable types.
			return (T)o;
		}
	}
}
