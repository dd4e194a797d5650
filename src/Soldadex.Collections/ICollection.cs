namespace Soldadex.Collections
{
	///<summary>a generic interface to implement for Collection classes</summary>
	public interface ICollection<T> : IReadOnlyCollection<T>
	{
		///<summary>adds Item to the collection</summary>
		///<value>the type of object to add</value>
		///<returns>true if the Item is successfully added, false otherwise</returns>
		bool Add(T Item);

		///<summary>Removes the first object from the collection by value</summary>
		///<value>the type of object to remove</value>
		///<returns>true if the Item is found and removed from the collection, false otherwise</returns>
		bool Remove(T Item);

		///<summary>clears the collection</summary>
		void Clear();
	}
}
