/*
 * Loads GoldPropConfig.xml on first Instance access into a table from each prop's int id to a
 * GoldProp, its levels kept in XML order; callers then look up one level's cost and ratio.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

// 金币升级道具配置(GoldPropConfig.xml):六种属性升级,每级的花费和加成
public class GoldPropConfig {
	static GoldPropConfig instance;
	
	public Hashtable gold_prop_list = new Hashtable();
	
	public static GoldPropConfig Instance {
		get {
			if (instance == null) {
				instance = new GoldPropConfig();
			}
			return instance;
		}
	}
	
	GoldPropConfig() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Utils.LoadConfig("GoldPropConfig.xml"));
		foreach (XmlElement e in doc.DocumentElement.SelectNodes("prop")) {
			GoldProp prop = new GoldProp();
			prop.name = e.GetAttribute("name");
			prop.unit = e.GetAttribute("unit");
			foreach (XmlElement l in e.SelectNodes("level")) {
				PropLevel level = new PropLevel();
				level.cost = int.Parse(l.GetAttribute("cost"));
				// Invariant culture, so "1.5" parses the same under any locale.
				level.ratio = float.Parse(l.GetAttribute("ratio"), CultureInfo.InvariantCulture);
				prop.levels.Add(level);
			}
			prop.max_level = prop.levels.Count;
			// A repeated id replaces the earlier prop; keys are boxed ints, so lookups must pass
			// an int.
			gold_prop_list[int.Parse(e.GetAttribute("id"))] = prop;
		}
	}
	
	public PropLevel GetGoldPropByPropAndLevel(int prop_id, int level) {
		// Level 1 is levels[0]; level 0, a level past max_level or an unknown id throws.
		return ((GoldProp)gold_prop_list[prop_id]).levels[level - 1];
	}
}

public class GoldProp {
	public string name;
	public string unit;
	public int max_level;
	public List<PropLevel> levels = new List<PropLevel>();
}

public class PropLevel {
	public int cost;
	public float ratio;
}
