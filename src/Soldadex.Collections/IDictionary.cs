using System.Collections.Generic;

namespace Soldadex.Collections
{
	/// <summary>
	/// Also a read-only collection of key/value pairs, so Count and enumeration come from
	/// IReadOnlyCollection. Add, Retrieve and Remove report success through their bool result.
	/// </summary>
	public interface IDictionary<K, V> : IReadOnlyCollection<KeyValuePair<K, V>>
	{
		/// <summary>Add a new Key Value pair to the dictionary</summary>
		///<param name="Key">the object to use as the key</param>
		///<param name="value">the Value to be added</param>
		///<returns>returns true if the object is successfully added, false otherwise</returns>
		bool Add(K Key, V Value);

		///<summary>gets or sets the Value using the Key as the index</summary>
		/// <param name="Key">the object to use as the key</param>
		V this[K Key]
		{
			get;
			set;
		}

		///<summary>retrieves the value using a Key</summary>
		/// <param name="Key">the object to use as the key</param>
		/// <param name="Value">the value reference to assign to the object in the pair, if any</param>
		///<returns>returns true if successfully retrieved, false otherwise</returns>
		bool Retrieve(K Key, out V Value);

		///<summary>retrieves all Keys in the dictionary</summary>
		IReadOnlyCollection<K> Keys
		{
			// Keys and Values are read-only views; changes go through Add, Remove, Clear or the
			// indexer.
			get;
		}

		///<summary>retrieves all Values in the dictionary</summary>
		IReadOnlyCollection<V> Values
		{
			get;
		}

		///<summary>removes an item from the dictionary using the Key</summary>
		///<param name="Key">the object to use as the key</param>
		///<returns>returns true if successfully retrieved and removed, false otherwise</returns>
		bool Remove(K Key);

		///<summary>clears all Keys and Values from the dictionary</summary>
		void Clear();
	}
}
