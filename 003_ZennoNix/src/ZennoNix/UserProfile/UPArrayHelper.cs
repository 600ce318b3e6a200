/*
 * Keeps a raw array and a parsed List in step as items are added or removed. The array is resized
 * by allocating a new one and copying into it on each call, while the list is changed in place
 * alongside it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using IxleNor.Common;
using ZennoNix.UserProfile.JSONModel;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;


namespace ZennoNix.UserProfile
{
	class UPArrayHelper
	{
		/// <summary>
		/// Appends to both. For example, a 3-element raw array is replaced by a new 4-element array
		/// that holds the new raw object at index 3.
		/// </summary>
		public static void AddObject<TRawType, TType>(
			TType newObject, TRawType newRawOject,
			ref TRawType[] rawObjects,
			ref List<TType> objects)
		{
			TRawType[] newRawData = new TRawType[rawObjects.Length + 1];

			Array.Copy(rawObjects, 0, newRawData, 0, rawObjects.Length);
			newRawData[rawObjects.Length] = newRawOject;
			rawObjects = newRawData;

			objects.Add(newObject);
		}


		public static void RemoveObject<TRawType, TType>(
			ref TRawType[] rawObjects,
			ref List<TType> objects,
			int i)
		{
			// An out-of-range index leaves both untouched. For i = 1 in [a,b,c], the code copies
			// a, then copies c into index 1, giving [a,c].
			if (i < rawObjects.Length && i >= 0)
			{
				objects.RemoveAt(i);

				TRawType[] newRawData = new TRawType[rawObjects.Length - 1];
				
				Array.Copy(rawObjects, 0, newRawData, 0, i);
				Array.Copy(rawObjects, i + 1, newRawData, i, rawObjects.Length - i - 1);
				rawObjects = newRawData;
			}
		}
	}
}
