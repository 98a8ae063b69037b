/*
 * A Resource that, once the base implement succeeds, hands the www texture to parse, an empty hook
 * for subclasses to override.
 */
using UnityEngine;

public class TextureResource : Resource
{
    public TextureResource(string name, string url)
		: base(name, url, true)
	{
	}

	public override bool implement ()
	{
		if(base.implement())
		{
			this.parse( this.www.texture );
			return true;
		}
		return false;
	}

	public virtual void parse( Texture2D texture )
	{

	}
}
