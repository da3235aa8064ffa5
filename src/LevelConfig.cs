/*
 * Loads LevelConfig.xml on first Instance access into one flat list of (level, sub-level) pairs in
 * document order. The next stage is the following list entry, so after a level's last sub-level it
 * moves into the next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

// 关卡配置(LevelConfig.xml):各大关的小关,按顺序排列
public class LevelConfig {
	static LevelConfig instance;
	
	public int max_sub_level_num;
	List<SubLevelInfo> sub_levels = new List<SubLevelInfo>();
	
	public static LevelConfig Instance {
		get {
			if (instance == null) {
				instance = new LevelConfig();
			}
			return instance;
		}
	}
	
	LevelConfig() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Utils.LoadConfig("LevelConfig.xml"));
		foreach (XmlElement level in doc.DocumentElement.SelectNodes("level")) {
			XmlNodeList subs = level.SelectNodes("sub_level");
			foreach (XmlElement sub in subs) {
				SubLevelInfo info = new SubLevelInfo();
				info.level_id = int.Parse(level.GetAttribute("id"));
				info.sub_level_id = int.Parse(sub.GetAttribute("id"));
				sub_levels.Add(info);
			}
			// Keeps the largest sub-level count of any level: levels with 3 and 5 sub-levels give
			// 5.
			if (subs.Count > max_sub_level_num) {
				max_sub_level_num = subs.Count;
			}
		}
	}
	
	// 给定小关之后的一关;(0,0) 得第一关,最后一关得其本身
	public Hashtable getNextLevelAndSubLevelId(int level_id, int sub_level_id) {
		// An unknown pair gives null, IndexOf returns -1 and index becomes 0, which is how (0,0)
		// yields the first stage.
		int index = sub_levels.IndexOf(getSubLevel(level_id, sub_level_id)) + 1;
		// With no stages loaded the clamp gives -1 and the indexer throws.
		SubLevelInfo next = sub_levels[index < sub_levels.Count ? index : sub_levels.Count - 1];
		Hashtable ht = new Hashtable();
		ht["next_level_id"] = next.level_id;
		ht["next_sub_level_id"] = next.sub_level_id;
		return ht;
	}
	
	public SubLevelInfo getSubLevel(int level_id, int sub_level_id) {
		return sub_levels.Find(s => s.level_id == level_id && s.sub_level_id == sub_level_id);
	}
}

public class SubLevelInfo {
	public int level_id;
	public int sub_level_id;
}
