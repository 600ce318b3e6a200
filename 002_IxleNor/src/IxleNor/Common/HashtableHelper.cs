/*
 * Static helpers that read nested Hashtables and turn them into debug strings, plus a converter
 * from an object's public fields to nested dictionaries. HashTableToString and ArrayListToString
 * call each other to print nested structures, and ConvertObject calls itself for fields whose
 * types are outside the System namespace.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Reflection;

namespace IxleNor.Common
{
	public class HashtableHelper
	{
		public HashtableHelper()
		{
		}

		/// <summary>
		/// Each key indexes the previous result cast to Hashtable. An empty path returns the table
		/// itself. A missing key or a non-Hashtable step makes the next step throw, and the catch
		/// then returns null. For example, path {"a","b"} on {a:{b:1}} yields 1.
		/// </summary>
		public static object GetObjectAtPath(Hashtable table, IEnumerable<string> path)
		{
			try
			{
				object value = table;
				foreach (string key in path)
				{
					value = ((Hashtable)value)[key];
				}

				return value;
			}
			catch (Exception)
			{ }

			return null;
		}

		/// <summary>
		/// Every key gets a ", " prefix, so keys x and y give ", x, y", and an empty table gives an
		/// empty string.
		/// </summary>
		public static string KeysString(Hashtable table)
		{
			string str = string.Empty;
			foreach (object key in table.Keys)
			{
				str += ", " + key;
			}
			return str;
		}

		public static string KeysWithTypeString(Hashtable table)
		{
			string str = string.Empty;
			foreach (object key in table.Keys)
			{
				str += string.Format(", {0}({1})", key, table[key].GetType().ToString());
			}
			return str;
		}

		/// <summary>
		/// Only string values are listed; values of any other type are skipped.
		/// </summary>
		public static string StringValues(Hashtable table)
		{
			string str = string.Empty;

			foreach (object val in table.Values)
			{
				if (val is string)
				{
					str += ", " + val;
				}
			}

			return str;
		}

		public static string HashTableToString(Hashtable table)
		{
			string str = string.Empty;
			foreach (DictionaryEntry item in table)
			{
				if (item.Value is string)
				{
					str += string.Format("{0}:{1}\n", item.Key, (string)item.Value);
				}
				else if (item.Value is Hashtable)
				{
					// Nested tables are printed in braces and arrays in brackets, by mutual
					// recursion with ArrayListToString.
					str += string.Format("{0}:\n{{\n{1}\n}}\n", item.Key, HashTableToString((Hashtable)item.Value));
				}
				else if (item.Value is ArrayList)
				{
					str += string.Format("{0}:\n[{1}\n]\n", item.Key, ArrayListToString((ArrayList)item.Value));
				}
				else {
					str += string.Format("{0}:Unsupported Type ({1})\n", item.Key, item.Value.GetType().ToString());
				}
			}
			return str;
		}

		public static string ArrayListToString(ArrayList array)
		{
			string str = string.Empty;
			foreach (object val in array)
			{
				if (val is string)
				{
					str += string.Format("{0}\n", (string)val);
				}
				else if (val is Hashtable)
				{
					str += string.Format("\n{{\n{0}\n}}\n", HashTableToString((Hashtable)val));
				}
				else
				{
					str += string.Format("Unsupported type: {0}", val.GetType().ToString());
				}
			}
			return str;
		}

		public static  Dictionary<string, object> ConvertObject(object obj) {
			Dictionary<string, object> dict = new Dictionary<string, object>();
			FieldInfo[] fields = obj.GetType().GetFields();

			// Fields are sorted by their runtime field handle value instead of keeping the order
			// GetFields returns.
			Array.Sort(fields,
			           delegate(FieldInfo first, FieldInfo second) {
							return first.FieldHandle.Value.ToInt64().CompareTo(second.FieldHandle.Value.ToInt64());
			}
			);

			foreach(FieldInfo field in fields)
			{
				object val = field.GetValue(obj);

				if(val == null)
				{
					continue;
				}

				// Types in the System namespace are stored unchanged, including string and arrays
				// such as int[]. Other enumerables become object[] with null elements dropped, and
				// every other value is converted recursively.
				if(field.FieldType.Namespace != null &&
				   field.FieldType.Namespace.Equals("System"))
				{
					dict.Add(field.Name, val);
				}else if(val is IEnumerable)
				{
					List<object> list=new List<object>();
					foreach(object o in (IEnumerable)val)
					{
						if(o == null)
						{}else
							if(o.GetType() != null &&
							   o.GetType().Namespace != null &&
							   o.GetType().Namespace.Equals("System"))
						{
							list.Add(o);
						}else{
							list.Add(ConvertObject(o));
						}
					}

					dict.Add(field.Name, list.ToArray());
				}else{
					dict.Add(field.Name, ConvertObject(val));
				}
			}

			return dict;
		}
	}
}
