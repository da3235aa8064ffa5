/*
 * Loads MoneyGoldConfig.xml on first Instance access into a Hashtable from each item's int id to
 * its name, price, currency unit and gold amount.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using System.Xml;

// 计费点配置(MoneyGoldConfig.xml):计费点编号对应的名称、价格和金币
public class MoneyGoldConfig {
	static MoneyGoldConfig instance;
	
	public Hashtable money_gold_list = new Hashtable();
	
	public static MoneyGoldConfig Instance {
		get {
			if (instance == null) {
				instance = new MoneyGoldConfig();
			}
			return instance;
		}
	}
	
	MoneyGoldConfig() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Utils.LoadConfig("MoneyGoldConfig.xml"));
		foreach (XmlElement e in doc.DocumentElement.SelectNodes("item")) {
			MoneyGold mg = new MoneyGold();
			mg.name = e.GetAttribute("name");
			// Invariant culture, so a decimal point parses under any locale.
			mg.money = float.Parse(e.GetAttribute("money"), CultureInfo.InvariantCulture);
			mg.money_unit = e.GetAttribute("money_unit");
			mg.gold = int.Parse(e.GetAttribute("gold"));
			money_gold_list[int.Parse(e.GetAttribute("id"))] = mg;
		}
	}
	
	public MoneyGold getMoneyGoldByItemId(int id) {
		// An unknown id gives null, because the Hashtable indexer returns null for a missing key;
		// if the XML repeats an id, the last entry is kept.
		return (MoneyGold)money_gold_list[id];
	}
}

public class MoneyGold {
	public string name;
	public float money;
	public string money_unit;
	public int gold;
}

// 计费点:gold 为 money_gold_list 中的编号
public enum MilitaryWealth { money, gold }
