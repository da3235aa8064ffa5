/*
 * Holds the saved player state. Instance loads it once through GameData.ReadUserData, which gives
 * defaults when no file exists. Props and attribute levels are find-or-add lists keyed by prop_id,
 * while PlayerAttribute.bonus is rebuilt from levels and is not saved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

// 玩家存档:进度、金币、道具、属性等级和设置,首次使用时从存档读取
public class UserData {
	public static UserData instance;
	
	public int max_passed_level_id;
	public int max_passed_sub_level_id;
	public int player_gold_num;
	public List<UserProp> user_props = new List<UserProp>();
	public UserSetting user_setting = new UserSetting();
	public PlayerAttribute player_attribute = new PlayerAttribute();
	
	public static UserData Instance {
		get {
			if (instance == null) {
				instance = GameData.Instance.ReadUserData();
			}
			return instance;
		}
	}
	
	// 只记录最远通过的关卡
	public void setPassedUserLevelAndSubLevelId(int level_id, int sub_level_id) {
		// Compares (level, sub-level) in order: with (2,3) stored, (2,1) is ignored and (3,1)
		// replaces it.
		if (level_id > max_passed_level_id || (level_id == max_passed_level_id && sub_level_id > max_passed_sub_level_id)) {
			max_passed_level_id = level_id;
			max_passed_sub_level_id = sub_level_id;
		}
	}
	
	public void AddGold(int gold_num) {
		// No bounds check; a negative amount lowers the total.
		player_gold_num += gold_num;
	}
	
	public void AddUserProp(int prop_id, int num, float ratio) {
		UserProp prop = user_props.Find(p => p.prop_id == prop_id);
		if (prop == null) {
			prop = new UserProp();
			prop.prop_id = prop_id;
			user_props.Add(prop);
		}
		// Counts add up, but the ratio is replaced by the latest call's.
		prop.num += num;
		prop.ratio = ratio;
	}
}

public class UserProp {
	public int prop_id;
	public int num;
	public float ratio;
}

public class UserSetting {
	public float sound_volume = 1f;
	public float music_volume = 1f;
}

// 金币升级的属性等级,以及由此得出的属性加成
public class PlayerAttribute {
	public List<AttributeLevel> levels = new List<AttributeLevel>();
	/// <summary>
	/// XmlSerializer cannot serialize a Hashtable, so bonus is skipped and stays empty after a load
	/// until RefreshAttributes runs.
	/// </summary>
	[XmlIgnore]
	public Hashtable bonus = new Hashtable();
	
	public int getAttributeLevelByPropId(int prop_id) {
		AttributeLevel attribute = levels.Find(p => p.prop_id == prop_id);
		// A prop never upgraded reads as level 0.
		return attribute == null ? 0 : attribute.level;
	}
	
	public void setAttributeByPropId(int prop_id, int level, float ratio) {
		AttributeLevel attribute = levels.Find(p => p.prop_id == prop_id);
		if (attribute == null) {
			attribute = new AttributeLevel();
			attribute.prop_id = prop_id;
			levels.Add(attribute);
		}
		attribute.level = level;
		attribute.ratio = ratio;
	}
	
	public void RefreshAttributes() {
		// setAttributeByPropId does not touch bonus, so this must run after it and after each
		// load.
		bonus.Clear();
		foreach (AttributeLevel attribute in levels) {
			bonus[attribute.prop_id] = attribute.ratio;
		}
	}
}

public class AttributeLevel {
	public int prop_id;
	public int level;
	public float ratio;
}
