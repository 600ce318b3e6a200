/*
 * Holds a catalog object by its string id so it can be serialized and looked up later. Subclasses
 * supply the mapping between id and object by overriding the two protected virtual methods, which
 * otherwise throw NotImplementedException.
 */
using System;
using System.Xml.Serialization;
using ZennoNix.UserSession;
using ZennoNix.Common;
using ZennoNix.Catalog;

namespace ZennoNix.CatalogReferences
{
	[Serializable]
	public class CatalogReference<T>
	{		
		public string id;

		public CatalogReference(string id)
		{
			this.id = id;
		}
		
		/// <summary>
		/// The virtual GetIdFromObject runs during base construction, so an override must not
		/// depend on subclass fields that its own constructor sets.
		/// </summary>
		public CatalogReference(T instance)
		{
			if(instance == null) 
			{
				this.id = null;
			}
			else 
			{
				this.id = GetIdFromObject(instance);
			}
		}
		
		protected virtual string GetIdFromObject(T instance)
		{
			throw new NotImplementedException();
		}

		protected virtual T GetObjectFromCatalog(string id)
		{
			throw new NotImplementedException();
		}
		
        public bool IsValid()
		{
			// A null id counts as valid. A set id is valid only if the catalog still resolves it
			// to an object.
			return (this.id == null || this.GetObject() != null);
		}
		
		public virtual string GetTitle()
		{
			return this.id == null ? "NULL" : this.id;
		}
		
		public T GetObject()
		{
			T obj = default(T);
			if(this.id != null)
			{
				obj = GetObjectFromCatalog(this.id);
			}
			return obj;			
		}

		public override bool Equals(object obj)
		{
			CatalogReference<T> typedObj = obj as CatalogReference<T>;
			return typedObj != null && typedObj.id == this.id;
		}
		
		public override int GetHashCode()
		{
			return this.id == null ? 0 : this.id.GetHashCode();
		}
		
		public override string ToString()
		{
			return string.Format("[CatalogReference: Title={0}, Type={1}", GetTitle(), this.GetType());
		}
	}
}
