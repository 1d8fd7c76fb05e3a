using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace AldeVex.Configuration
{
	/// <summary>
	/// Base of the settings classes. The public fields of a subclass are its settings; their
	/// initial values are the defaults, which an XML file named after the class (for example
	/// "ClientSDKConfig.xml") in the application's base directory may replace, one element per
	/// field:
	/// <code>
	/// &lt;ClientSDKConfig&gt;
	///   &lt;IGatewayImplementationClassName&gt;AldeVex.ClientSDK.Gateway&lt;/IGatewayImplementationClassName&gt;
	/// &lt;/ClientSDKConfig&gt;
	/// </code>
	/// </summary>
	public abstract class Config
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="load">True to read the settings file at once.</param>
		protected Config(bool load)
		{
			if(load)
			{
				this.TryLoad();
			}
		}

		/// <summary>
		/// The settings file of this class.
		/// </summary>
		public string FileName
		{
			get{return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.GetType().Name + ".xml");}
		}

		/// <summary>
		/// Reads the settings file, if there is one, into the public fields it names; the other
		/// fields keep their values.
		/// </summary>
		/// <returns>True when the file was read, false when there is none.</returns>
		public bool TryLoad()
		{
			if(!File.Exists(this.FileName))
			{
				return false;
			}
			XmlDocument document = new XmlDocument();
			document.Load(this.FileName);
			foreach(FieldInfo field in this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				XmlElement element = document.DocumentElement[field.Name];
				if(element != null)
				{
					field.SetValue(this, Convert.ChangeType(element.InnerText, field.FieldType, CultureInfo.InvariantCulture));
				}
			}
			return true;
		}
	}
}
