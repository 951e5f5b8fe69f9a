// Stand-in for the XML stream classes, written with System.Xml: a chained writer of elements and
// the reader that walks what it writes.
using System;
using System.Xml.Linq;

public class XMLOutStream
{
	XElement root;
	XElement current;

	public XMLOutStream Start(string name)
	{
		XElement element = new XElement(name);
		if (current == null) root = element; else current.Add(element);
		current = element;
		return this;
	}

	public XMLOutStream Content(string name, object value)
	{
		current.Add(new XElement(name, value.ToString()));
		return this;
	}

	public XMLOutStream Attribute(string name, object value)
	{
		current.SetAttributeValue(name, value.ToString());
		return this;
	}

	public XMLOutStream End()
	{
		current = current.Parent;
		return this;
	}

	public string Serialize()
	{
		return root.ToString();
	}
}

public class XMLInStream
{
	XElement current;

	public XMLInStream(string text) : this(XElement.Parse(text))
	{
	}

	XMLInStream(XElement element)
	{
		current = element;
	}

	public XMLInStream Start(string name)
	{
		current = current.Element(name);
		return this;
	}

	public XMLInStream List(string name, Action<XMLInStream> callback)
	{
		foreach (XElement child in current.Elements(name))
			callback(new XMLInStream(child));
		return this;
	}

	public XMLInStream Attribute(string name, out int value)
	{
		value = int.Parse(current.Attribute(name).Value);
		return this;
	}

	public XMLInStream Content(string name, out int value)
	{
		value = int.Parse(current.Element(name).Value);
		return this;
	}

	public XMLInStream Content(string name, out bool value)
	{
		value = bool.Parse(current.Element(name).Value);
		return this;
	}
}
