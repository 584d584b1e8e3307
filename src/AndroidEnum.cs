/*
 * Holds a read-only dictionary from string keys to Java-side objects, typed by T.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RalneVan.Android {
	internal class AndroidEnum<T>
	{
		private readonly IDictionary<string, AndroidJavaObject> _values;
	}

}
