/*
 * Named groups of resources meant to be loaded together. ResourceGroupManager is a lazy singleton
 * that keeps groups by name, creating each on first request and optionally filling it from
 * ResourceConfig. A group's InitializeAndLoad walks its items one by one through
 * ResourceHelper.Instantiate, reports progress after each, and then calls the caller's finish
 * callback followed by the shared creationCompleteCallback. unloadAll and removeGroup release
 * items through ResourceLoader.remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Schemas;

public class ResourceGroupItem
{
	public string name;
	public string url;
}


public class ResourceGroup
{
	public string name;
	public List<ResourceGroupItem> items = new List<ResourceGroupItem>();

	public ResourceGroup( string grpname )
	{
		this.name = grpname;
	}

	/// <summary>
	/// Runs after any group started with InitializeAndLoad has loaded all its items.
	/// </summary>
	public static event onResourceGroupLoadFinish creationCompleteCallback;

	/// <summary>
	/// The group of this name from ResourceGroupManager, made if it does not exist yet.
	/// </summary>
	public static ResourceGroup Create( string grpname )
	{
		return ResourceGroupManager.getInstance().createGroup( grpname );
	}

	/// <summary>
	/// Adds an item whose name is its url.
	/// </summary>
	public void AddResource( string url )
	{
		addItem( url, url );
	}

	/// <summary>
	/// Loads every item in order, reporting (item, loaded share) after each, then calls cb and
	/// creationCompleteCallback. An empty group completes at once.
	/// </summary>
	public void InitializeAndLoad( onResourceGroupLoadFinish cb, onResourceGroupLoadProgress progress_cb )
	{
		onResourceGroupLoadFinish finish = () => {
			if( cb != null ) cb();
			if( creationCompleteCallback != null ) creationCompleteCallback();
		};
		if( this.items.Count == 0 )
		{
			finish();
			return;
		}
		// The lambda takes total as a float, so with 4 items progress reads 0.25, 0.5, 0.75 and 1
		// rather than integer zeros.
		load( 0, finish, (int offset, float total, string current) => {
			if( progress_cb != null ) progress_cb( current, offset / total );
		});
	}

	public void addItem( string name, string url )
	{
        // Null or empty urls are rejected with an error log and nothing is added.
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("null res:" + url);
            return;
        }
		// Is already added.
		if( this.items.Find( (ResourceGroupItem obj) => { return obj.name == name; } ) != null )
		{
			return;
		}

        // Names that AssetBundleLoader.IsShader accepts are skipped without a log.
        if (AssetBundleLoader.IsShader(name))
        {
            return;
        }

		ResourceGroupItem item = new ResourceGroupItem();
		item.name = name;
		item.url = url;
		this.items.Add( item );
	}

	public void removeItem( string name )
	{
		// Removes the first item with this name; addItem keeps names unique, so there is at most
		// one.
		ResourceGroupItem item = this.items.Find( (ResourceGroupItem obj) => { return obj.name == name; } );
		if( item != null ) this.items.Remove( item );
	}

	/// <summary>
	/// Loads the item at index and moves to the next from its callback, so items load strictly in
	/// list order. ResourceHelper.Instantiate calls back before returning, so the chain recurses
	/// one stack frame per item. index must be in range; InitializeAndLoad guards the empty case.
	/// </summary>
	public void load(int index, onResourceGroupLoadFinish cb, onResourceGroupLoadUpdate update_cb )
	{
		ResourceGroupItem item = this.items[index];
		ResourceHelper.Instantiate(item.name, item.url, (string name, UnityEngine.Object res) => {
			index++;
			if( update_cb != null )
			{
				// index has already been incremented, so it counts finished items, 1 after the
				// first.
				update_cb( index, this.items.Count, name );
			}

			if( index >= this.items.Count )
			{
				cb();
			}
			else
			{
				load( index, cb, update_cb);
			}
		}, false, false);
	}

	public void loadAll( onResourceGroupLoadFinish cb, onResourceGroupLoadUpdate update_cb )
	{
        cb();
    }

	public void unloadAll()
	{
		for( int i = 0;i < this.items.Count;i++ )
		{
			// Each call lowers the loader's reference count for that name and cleans the resource
			// once it reaches zero; names not in the loader's loaded table are ignored.
			ResourceLoader.getInstance().remove( this.items[i].name );
		}
	}
}

public class ResourceGroupManager
{
	protected static ResourceGroupManager _instance;
	public static ResourceGroupManager getInstance()
	{
		if( _instance == null )
		{
			_instance = new ResourceGroupManager();
		}

		return _instance;
	}

	protected List<ResourceGroup> grps = new List<ResourceGroup>();

    public ResourceGroup createGroup(string name, bool file = false)
	{
		// Is already created.
		ResourceGroup grp = this.grps.Find( (ResourceGroup obj) => { Debug.LogWarning("已经存在组：" + name); return obj.name == name; } );
		// An existing group is returned as it is; the file flag is then ignored, so its items are
		// not re-read.
		if( grp != null ) return grp;
		
		grp = new ResourceGroup( name );

		this.grps.Add( grp );

        if (file)
        {
            // With file set, the group is filled from ResourceConfig's comma-separated require
            // list, each part used as both name and url and filtered by addItem.
            resourceVersionFilter item = ResourceConfig.findGroupResource(name);
            if (item != null)
            {
                var array = item.require.Split(',');
                for (int j = 0; j < array.Length; j++)
                {
                    grp.addItem(array[j], array[j]);
                }
            }
        }

        return grp;
	}

	public void removeGroup(string name, bool clean)
	{
		ResourceGroup grp = this.grps.Find( (ResourceGroup obj) => { return obj.name == name; } );
		if( grp != null )
		{
			if( clean )
			{
				// Without clean the group is only dropped from the list, and its items stay in the
				// loader.
				grp.unloadAll();
			}
			this.grps.Remove( grp );
		}
	}
}
