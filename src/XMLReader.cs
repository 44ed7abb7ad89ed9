using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the challenge server's XML replies and sends the result to PHPChallengeHandler. A reply
/// that does not parse is status -1.
/// </summary>
public class XMLReader
{
	public static GameObject PHPChallengeHandler;
	
	static XmlElement Parse(string xml)
	{
		try
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement;
		}
		catch(XmlException) { return null; }
	}
	
	static int Number(XmlElement root, string name)
	{
		int value;
		if(root == null || root[name] == null || !int.TryParse(root[name].InnerText, out value)) { return -1; }
		return value;
	}
	
	public static void ValidateEmailXML(string xml)
	{
		PHPChallengeHandler.SendMessage("EmailValidateResponse", Number(Parse(xml), "status"));
	}
	
	public static void EmailLoginXML(string xml)
	{
		PHPChallengeHandler.SendMessage("EmailLoginResponse", Number(Parse(xml), "status"));
	}
	
	/// <summary>
	/// "1" saved 0/1, "2" the user id, "3" the status.
	/// </summary>
	public static void EmailRegisterXML(string xml)
	{
		XmlElement root = Parse(xml);
		Dictionary<string, object> htable = new Dictionary<string, object>();
		htable["1"] = Number(root, "saved");
		htable["2"] = (root != null && root["uid"] != null) ? root["uid"].InnerText : string.Empty;
		htable["3"] = Number(root, "saved") == -1 ? -1 : Number(root, "status");
		PHPChallengeHandler.SendMessage("EmailRegisterResponse", htable);
	}
}
