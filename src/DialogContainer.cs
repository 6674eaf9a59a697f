using UnityEngine;

using System.Xml;				// Xml Library
using System.Xml.Serialization;	// Xml Serialization Library
using System.Linq;				// Xml Query Library
using System.IO;				// Xml IO

using System.Security.Cryptography;

//---------------------------------------
/// <summary>
/// This data class is the subclass for dialog.
/// </summary>
//---------------------------------------
public class Dialog {
	[XmlAttribute("name")]	public string	name;
	[XmlAttribute("description")] public string description;
	[XmlAttribute("duration")]	public float duration;
}

//---------------------------------------
/// <summary>
/// This is the container class for Dialog In Xml file.
/// </summary>
//---------------------------------------
[XmlRoot("DialogCollection")]
public class DialogContainer {
	[XmlArray("Dialogs"), XmlArrayItem("Dialog")]
	public Dialog[]		Dialogs;

	/// <summary>
	/// FileMode.Create overwrites any existing file at the path.
	/// </summary>
	public void Save(string path)
	{
		var serializer = new XmlSerializer(typeof(DialogContainer));
		using(var stream = new FileStream(path, FileMode.Create))
		{
			serializer.Serialize(stream, this);
		}
	}
	
	public static DialogContainer Load(string path)
	{
		var serializer = new XmlSerializer(typeof(DialogContainer));
		// FileMode.Open throws if the file does not exist.
		using(var stream = new FileStream(path, FileMode.Open))
		{
			// The 'as' cast returns null when the XML root does not deserialize to this type.
			return serializer.Deserialize(stream) as DialogContainer;
			
		}
	}
	
	/// <summary>
	/// Parses XML already held in memory, such as text from a loaded asset.
	/// </summary>
	public static DialogContainer LoadFromText(string text) 
	{
		var serializer = new XmlSerializer(typeof(DialogContainer));
		return serializer.Deserialize(new StringReader(text)) as DialogContainer;
	}
}
