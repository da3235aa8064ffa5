/*
 * Loads MoneyPropConfig.xml on first Instance access into a list of props, each pairing a name
 * with a prop id and ratio, which callers search by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

// 计费道具配置(MoneyPropConfig.xml):道具名对应的计费点
public class MoneyPropConfig {
	static MoneyPropConfig instance;
	
	List<MoneyProp> money_prop_list = new List<MoneyProp>();
	
	public static MoneyPropConfig Instance {
		get {
			if (instance == null) {
				instance = new MoneyPropConfig();
			}
			return instance;
		}
	}
	
	MoneyPropConfig() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Utils.LoadConfig("MoneyPropConfig.xml"));
		foreach (XmlElement e in doc.DocumentElement.SelectNodes("prop")) {
			MoneyProp prop = new MoneyProp();
			prop.name = e.GetAttribute("name");
			prop.prop_id = int.Parse(e.GetAttribute("prop_id"));
			prop.ratio = float.Parse(e.GetAttribute("ratio"), CultureInfo.InvariantCulture);
			money_prop_list.Add(prop);
		}
	}
	
	public MoneyProp getMoneyPropByPropName(string name) {
		// Linear search: the first entry with that name wins, and no match gives null.
		return money_prop_list.Find(p => p.name == name);
	}
	
	public int StringToPropId(string name) {
		// An unknown name therefore throws NullReferenceException here.
		return getMoneyPropByPropName(name).prop_id;
	}
}

public class MoneyProp {
	public string name;
	public int prop_id;
	public float ratio;
}
