/*
 * Saves and loads the one UserData as UserData.xml under Utils.getDataPath(). UserData.Instance
 * reads through ReadUserData on first use, so a write made before any read loads the file first.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

// 存档读写:UserData 以 XML 写入 Utils.getDataPath() 下的文件
public class GameData {
	static GameData instance;
	
	public static GameData Instance {
		get {
			if (instance == null) {
				instance = new GameData();
			}
			return instance;
		}
	}
	
	readonly XmlSerializer serializer = new XmlSerializer(typeof(UserData));
	
	string FilePath {
		get { return Path.Combine(Utils.getDataPath(), "UserData.xml"); }
	}
	
	public void WriteUserData() {
		// StreamWriter cannot create missing folders; CreateDirectory does nothing when the folder
		// exists.
		Directory.CreateDirectory(Utils.getDataPath());
		using (StreamWriter writer = new StreamWriter(FilePath)) {
			serializer.Serialize(writer, UserData.Instance);
		}
	}
	
	public UserData ReadUserData() {
		// With no save yet, play starts from UserData's field defaults.
		if (!File.Exists(FilePath)) {
			return new UserData();
		}
		using (StreamReader reader = new StreamReader(FilePath)) {
			return (UserData)serializer.Deserialize(reader);
		}
	}
}
