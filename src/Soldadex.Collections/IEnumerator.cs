namespace Soldadex.Collections
{
	/// <summary>a generic Enumerator interface to implement for classes</summary>
	public interface IEnumerator<T>
	{
		///<summary>moves the pointer to the next item</summary>
		///<returns>returns true if successfully moved to next, false if there are no more objects</returns>
		bool MoveNext();

		///<summary>gets the current object the Enumerator is pointing to</summary>
		///<ret>returns the current object</ret>
		T Current { get; }
	}
}
