namespace Soldadex.Collections
{
	/// <summary>a generic Enumerable interface to implement for classes</summary>
	public interface IEnumerable<T>
	{
		///<summary>retrieves the Enumerator object for the class</summary>
		/// <returns>returns the Enumerator object for the class</returns>
		IEnumerator<T> GetEnumerator();
	}
}
