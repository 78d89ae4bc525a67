/*
 * Maps a pair of keys to a value through nested dictionaries.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{	
	/// <summary>
	/// Reading a missing outer key adds an empty inner dictionary and returns it, so this getter
	/// never returns null but does grow the dictionary.
	/// </summary>
	public new Dictionary<T2, T3> this[T1 key]
	{
		get
		{
			if (!ContainsKey(key))
				Add(key, new Dictionary<T2, T3>());

			Dictionary<T2, T3> innerDictionary;
            TryGetValue(key, out innerDictionary);

			return innerDictionary;
		}
	}
	
	/// <summary>
	/// Checks both levels without adding anything. A missing outer key gives false.
	/// </summary>
	public bool ContainsKey(T1 key1, T2 key2)
	{
		Dictionary<T2, T3> innerDictionary;
        TryGetValue(key1, out innerDictionary);
		
		if (innerDictionary == null)
			return false;
		
		return innerDictionary.ContainsKey(key2);
	}
}
