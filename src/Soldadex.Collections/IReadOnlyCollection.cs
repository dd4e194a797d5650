using System;

namespace Soldadex.Collections
{
	///<summary>a generic interface to implement collections with added read-only retrieval methods</summary>
	public interface IReadOnlyCollection<T>
	{
		///<summary>retrieves the current number of objects in the collection</summary>
		///<returns>returns the total number of objects in the collection</returns>
		int Count { get; }

		///<summary>checks if an Item exists in the collection</summary>
		///<param name="Item">the object to check for</param>
		///<returns>returns true if the object exists in the collection, false otherwise</returns>
		bool Contains(T Item);

		///<summary>copies all the objects in the collection to the given array</summary>
		///<param name="Array">the array to use to contain all the objects in the collection</param>
		///<param name="Index">the beginning index of the array to store all the objects in the collection</param>
		void CopyTo(T[] Array, int Index);
	}
}
