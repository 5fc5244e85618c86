using System;
using System.Collections;
using System.Collections.Specialized ;
using System.Runtime.Serialization;

namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// Best suited for one-to-one mapping with key value pair.
	/// </summary>
	[Serializable]
	public class HashList : NameObjectCollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the HashList class.
		/// </summary>
		public HashList() : base ()
		{

		}

		/// <summary>
		/// Initializes a new instance of the HashList class with Serialization Info.
		/// </summary>
		public HashList(SerializationInfo info,StreamingContext ctxt)
		{
            // Rebuilds the collection from the parallel "Keys" and "Values" arrays; a values array
            // shorter than the keys array throws.
            int i;
            string[] aKeys =(string[])info.GetValue("Keys",typeof(string[]));
            object[] aValues =(object[])info.GetValue("Values",typeof(object[]));
            for (i=0; i<aKeys.GetLength(0); i++)
            {
                this.BaseAdd (aKeys[i], aValues[i]);
            }
		}

		/// <summary>
		/// Initializes a new instance of the HashList class with Hashtable and
		/// read only flag.
		/// </summary>
		public HashList(IDictionary d, bool bReadOnly)
		{
			// Every key must be a string or the cast throws; the read-only flag is set after the
			// adds, because adds fail once it is on.
			foreach(DictionaryEntry entry in d)
			{
				this.BaseAdd((string) entry.Key, entry.Value);
			}
			IsReadOnly = bReadOnly;
		}

		/// <summary>
		/// Gets the value at the specified index as CLR dictionary entry.
		/// </summary>
		public DictionaryEntry this[int index]
		{
			get
			{
				// Pairs the key and value stored at this position, in insertion order.
				return new DictionaryEntry(BaseGetKey(index), BaseGet(index));
			}
		}

		/// <summary>
		/// Gets or sets the object in the hashtable for the specified key.
		/// </summary>
		public object this[string key]
		{
			get
			{
				// An unknown key returns null, so a missing key and a stored null look the same
				// here.
				return BaseGet(key);
			}
			set
			{
				// Replaces the value for an existing key, otherwise adds a new entry.
				BaseSet(key, value);
			}
		}

		/// <summary>
		/// Gets an array of the keys in the hashtable.
		/// </summary>
		public string[] AllKeys
		{
			get
			{
				return BaseGetAllKeys();
			}
		}

		/// <summary>
		/// Gets an array of the values in the hashtable.
		/// </summary>
		public System.Array AllValues
		{
			get
			{
				return BaseGetAllValues();
			}
		}

		/// <summary>
		/// Gets an array of the string values in the hashtable.
		/// </summary>
		public string[] AllStringValues
		{
			get
			{
				// Throws if any stored value is not a string.
				return (string[]) BaseGetAllValues(typeof(string));
			}
		}

		/// <summary>
		/// Gets a value indicating whether the key of the hashlist entry are of type string
		/// </summary>
		public bool HasKeys
		{
			get
			{
				return BaseHasKeys();
			}
		}

		/// <summary>
		/// Adds a key and value pair to the hashlist.
		/// </summary>
		public void Add(string key, object value)
		{
			// A key that already exists gets a second entry instead of being replaced; lookups by
			// key return the first one.
			BaseAdd(key, value);
		}

		/// <summary>
		/// Removes the key and value pair for the specified key.
		/// </summary>
		public void Remove(string key)
		{
			BaseRemove(key);
		}

		/// <summary>
		/// Removes the key and value pair for the specified index.
		/// </summary>
		public void Remove(int index)
		{
			BaseRemoveAt(index);
		}

		/// <summary>
		/// Clears the hashlist.
		/// </summary>
		public void Clear()
		{
			BaseClear();
		}
	}
}
