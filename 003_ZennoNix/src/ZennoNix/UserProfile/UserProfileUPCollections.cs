/*
 * Keeps a list of objects and a parallel list of their raw JSON forms in step. Each add converts
 * the object and appends it to both lists, and each removal deletes the same index from both. The
 * identified collection finds items by a key and, on add, replaces an item that has the same key;
 * the irreplaceable variant throws instead. The lists are the caller's own List instances, so
 * every change also shows up there.
 */
using System;
using System.Collections.Generic;
using IxleNor;

namespace ZennoNix.UserProfile
{
	#region collection patterns
    /// <summary>
    /// collection containg TType objects with TRawType JSON presentation that can be converted by m_converter.
    /// </summary>
    public class UPcollection<TType, TRawType>
    {
        #region fields
        protected List<TType> m_objects;
        /// <summary>
        /// Paired with m_objects by index; changing either list outside this class breaks the
        /// pairing.
        /// </summary>
        protected List<TRawType> m_rawObjects;
        protected readonly Func<TType, TRawType> m_objectConverter;
        #endregion

        #region members
		public UPcollection(List<TType> objects, List<TRawType> rawObjects, Func<TType, TRawType> objectConverter)
        {
            m_objects = objects;
            m_rawObjects = rawObjects;
            m_objectConverter = objectConverter;
        }


        public TType[] Objects
        {
            get
            {
                // Returns a copy, so callers cannot add or remove items through it.
                return m_objects.ToArray();
            }
        }


        public virtual void AddObject(TType newObject)
        {
            m_rawObjects.Add(m_objectConverter(newObject));
            m_objects.Add(newObject);
        }


        public void RemoveObject(TType oddObject)
        {
            // Matches by calling Equals on the argument. A missing object gives -1, which
            // RemoveObjectByIndex ignores once past the assertion.
            int i = m_objects.FindIndex(obj => oddObject.Equals(obj));
            Debug.Assert(i >= 0);
            RemoveObjectByIndex(i);
        }


        protected void RemoveObjectByIndex(int i)
        {
            // Bounds are checked against the raw list, and an out-of-range index changes nothing.
            if (i < m_rawObjects.Count && i >= 0)
            {
                m_objects.RemoveAt(i);
                m_rawObjects.RemoveAt(i);
            }
        }
        #endregion
    };


    /// <summary>
    /// Identified collection containg TType objects with TRawType JSON presentation that can be converted by m_converter.
    /// Also have m_identifierGetter that obtains TIndexType-identifier from object instance.
    /// </summary>
    public class UPIdentifiedCollection<TType, TRawType, TIndexType> : UPcollection<TType, TRawType>
    {
        protected Func<TType, TIndexType> m_identifierGetter;

		public UPIdentifiedCollection(List<TType> objects, List<TRawType> rawObjects, Func<TType, TRawType> objectConverter, Func<TType, TIndexType> identifierGetter)
            : base(objects, rawObjects, objectConverter)
        {
            m_identifierGetter = identifierGetter;
        }


        public TType GetObjectByIdentifier(TIndexType id)
        {
            // The first match wins, and default(TType) is returned when no key matches.
            return m_objects.Find(item => m_identifierGetter(item).Equals(id));
        }


        public void RemoveObjectByIdentifier(TIndexType id)
        {
            TType existingIntern = GetObjectByIdentifier(id);
            // When the key is absent, IndexOf searches for the default value; unless the list
            // holds such an entry this gives -1, and nothing is removed.
            RemoveObjectByIndex(m_objects.IndexOf(existingIntern));
        }


        public bool IsObjectExists(TIndexType id)
        {
            // Presence is judged by GetObjectByIdentifier returning a non-null object.
            return GetObjectByIdentifier(id) != null;
        }


        public override void AddObject(TType newObject)
        {
            // The old entry is removed first, so the new one goes to the end of both lists rather
            // than taking the old position.
            if (IsObjectExists(m_identifierGetter(newObject)))
            {
                RemoveObjectByIdentifier(m_identifierGetter(newObject));
            }

            base.AddObject(newObject);
        }
    }


    /// <summary>
    /// Identified irreplaceble collection containg TType objects with TRawType JSON presentation that can be converted by m_converter.
    /// Also have m_identifierGetter that obtains TIndexType-identifier from object instance.
    /// </summary>
    public class UPIrreplaceableIndentifiedCollection<TType, TRawType, TIndexType>
        : UPIdentifiedCollection<TType, TRawType, TIndexType>
    {
        public UPIrreplaceableIndentifiedCollection(List<TType> objects, List<TRawType> rawObjects,
            Func<TType, TRawType> objectConverter, Func<TType, TIndexType> identifierGetter)
            : base(objects, rawObjects, objectConverter, identifierGetter)
        {
        }


        public override void AddObject(TType newObject)
        {
            if (IsObjectExists(m_identifierGetter(newObject)))
            {
				// A duplicate key is an error here; the message shows the key and both objects
				// through their ToString.
				throw new Exception(string.Format("Object with same id already exists.\nid: {0}\nold: {1}\nnew: {2}", m_identifierGetter(newObject), GetObjectByIdentifier(m_identifierGetter(newObject)), newObject));
            }

            base.AddObject(newObject);
        }
    }

	#endregion
}
