/*
 * Loads pet settings from an XML file, chosen by the pay type that SdkMgr reports, into a static
 * Schemas.PetConfig and answers lookups against it. loadFromLocal must run before any lookup,
 * because the lookups read the static field directly.
 */
using System;
using System.Xml.Serialization;
using Schemas;
using System.IO;

public class PetConfig
{
    private static Schemas.PetConfig config;
    public PetConfig()
    {
    }

    public static void loadFromLocal()
    {
        System.Xml.XmlDocument doc = null;
        if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.ZhenQu ) 
        {
            doc = Config.getLocalXmlDoc("/dat/ZhenquPetConfig.xml");
        }
        else if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Dev || SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Unicom)
        {
            doc = Config.getLocalXmlDoc("/dat/MobPetConfig.xml");   
        }
        else
        {
            doc = Config.getLocalXmlDoc("/dat/PetConfig.xml");
        }

		MemoryStream stream = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
		XmlSerializer serializer = new XmlSerializer(typeof(Schemas.PetConfig));
		
		// The as cast leaves config null if the result is not a Schemas.PetConfig.
		config = serializer.Deserialize(stream) as Schemas.PetConfig;
    }
	
	public static Schemas.PetConfigPetAttr[] getAll()
	{
		return config.PetAttr;
	}

	/// <summary>
	/// Returns the first entry whose id matches, or null when none does.
	/// </summary>
	public static Schemas.PetConfigPetAttr findAttrById(int id)
	{	
		return Array.Find(config.PetAttr, post => post.id == id);
	}

	public static Schemas.PetConfigPetAttrAbility findAttrByAbility(int id, int level)
	{
		Schemas.PetConfigPetAttr pet_attr = findAttrById(id);
		// For example, (3, 2) finds pet 3 and then its ability entry with level 2.
		return Array.Find(pet_attr.ability, post => post.level == level);
	}
}
