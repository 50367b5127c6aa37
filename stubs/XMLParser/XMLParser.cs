// Replaces the XMLParser plug-in: the parsing is handed to System.Xml.Linq.
using System.Linq;
using System.Xml.Linq;

public class XMLParser
{
	public XMLNode Parse(string content) => new XMLNode(XDocument.Parse(content));
}

public class XMLNode
{
	readonly XContainer node;

	public XMLNode(XContainer node) { this.node = node; }

	// A path of element name, index, ... ending with "_text", as "string>0>_text"; null where it leads nowhere.
	public string GetValue(string path)
	{
		string[] parts = path.Split('>');
		XContainer current = node;
		for (int i = 0; i + 1 < parts.Length && current != null; i += 2)
			current = current.Elements().Where(e => e.Name.LocalName == parts[i]).ElementAtOrDefault(int.Parse(parts[i + 1]));
		return parts[parts.Length - 1] == "_text" ? (current as XElement)?.Value : null;
	}
}
