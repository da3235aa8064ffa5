/*
 * Bridge between the game and a native Android plugin class. Static calls send a function name and
 * up to two string parameters to the Java class through a cached AndroidJavaClass, and one variant
 * returns a string reply. Native code calls back by name into SDKCallU3D and
 * U3dCallSDKReissuePropSuccess. These callbacks grant gold or props to UserData for each numeric
 * code, save through GameData, and change Time.timeScale or the game's UI and player state.
 */
using UnityEngine;
using System;

// SDK回调类(U3D调用)
public class UnityCallSDK : MonoBehaviour {
    private const string SDK_JAVA_CLASS = "com.obritra.sdk.U3dPlugin";


    /// <summary>
    /// Created lazily by whichever call method runs first, then shared by all three.
    /// </summary>
    private static AndroidJavaClass U3dPlugin;
    /// <summary>
    /// Set true by several SDKCallU3D codes and never reset in this class.
    /// </summary>
    public static bool isOK = false;//当前是否直接下发道具标识

    /// <summary>
    /// 单例
    /// </summary>
    public static UnityCallSDK unitycallsdk = null;

    void Start()
    {
        // UnitySendMessage from native code finds its target GameObject by name, so native callers
        // must use this name to reach the public callback methods.
        gameObject.name = "UnityCallSDK";
    }

    void Update()
    {

    }

    /// <summary>
    /// U3D调用SDK(原为IOS独使用,现为Android适配)
    /// </summary>
    /// <param name="funcName">方法名</param>
    /// <param name="obj">参数类型(一个或两个)</param>
    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        try
        {
            // Built only for the log line below.
            string str = string.Empty;
            //赋值到str
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    str += obj[i].ToString() + ",";
                }
            }
            Debug.Log(funcName + ":U3dCallSDK:" + str);

            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            // Only one or two arguments are forwarded; unused slots stay "strNull". With no
            // arguments, or with three or more, both slots are sent as "strNull" and none of the
            // values reach the plugin.
            string param1 = "strNull";
            string param2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                param1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                param1 = obj[0].ToString();
                param2 = obj[1].ToString();
            }
            // Any failure here, such as the class or method not being found or a null argument, is
            // caught and only logged.
            U3dPlugin.CallStatic("U3dCallIOS", new object[] { funcName, param1, param2 });
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    /// <summary>
    /// U3D调用SDK(返回类型字符串)
    /// </summary>
    /// <param name="funcName">方法名</param>
    /// <param name="obj">参数类型(一个或两个)</param>
    public static string U3dCallSDKReturnString(string funcName, params object[] obj)
    {
        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            string param1 = "strNull";
            string param2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                param1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                param1 = obj[0].ToString();
                param2 = obj[1].ToString();
            }
            // Same parameter packing as U3dCallSDK, but the reply is read back as a Java String.
            return U3dPlugin.CallStatic<String>("U3dCallIOSBackString", new object[] { funcName, param1, param2 });
        }
        catch (Exception)
        {
            Debug.Log("not find func");
            // On failure, callers get an empty string. Splitting it on ',' gives one empty field,
            // which matches none of the codes they test.
            return string.Empty;
        }
    }

    /// <summary>
    /// 下发道具到客户端,客户端收到后解析
    /// </summary>
    public void SDKCallU3D(string s)
    {
        Debug.Log("下发道具:" + s);
        // Looked up before any code is checked, because its gold value is passed to every
        // AddUserProp call below.
        MoneyGold moneyGold= MoneyGoldConfig.Instance.getMoneyGoldByItemId((int)MilitaryWealth.gold);
        if (!string.IsNullOrEmpty(s))
        {
            // Codes 2, 3 and 4 add 15000, 35000 and 80000 gold, save, update the gold label of
            // MoneyGoldShop(Clone) under UI Root (2D)/Camera/UIParent, and resume time. If that
            // shop is not open, the lookup chain throws before time resumes.
            if (s == "2")
            {
                isOK = true;
                UserData.Instance.AddGold(15000);
                RemoveUI();
                GameObject.Find("UI Root (2D)").transform.FindChild("Camera").transform.FindChild("UIParent").transform.FindChild("MoneyGoldShop(Clone)").gameObject.GetComponent<MoneyGoldShop>().gold_num_label.text= UserData.Instance.player_gold_num.ToString();
                Time.timeScale = 1;
            }
            else if (s == "3")
            {
                isOK = true;
                UserData.Instance.AddGold(35000);
                RemoveUI();
                GameObject.Find("UI Root (2D)").transform.FindChild("Camera").transform.FindChild("UIParent").transform.FindChild("MoneyGoldShop(Clone)").gameObject.GetComponent<MoneyGoldShop>().gold_num_label.text = UserData.Instance.player_gold_num.ToString();
                Time.timeScale = 1;
            }
            else if (s == "4")
            {
                isOK = true;
                UserData.Instance.AddGold(80000);
                RemoveUI();
                GameObject.Find("UI Root (2D)").transform.FindChild("Camera").transform.FindChild("UIParent").transform.FindChild("MoneyGoldShop(Clone)").gameObject.GetComponent<MoneyGoldShop>().gold_num_label.text = UserData.Instance.player_gold_num.ToString();
                Time.timeScale = 1;
            }
            else if (s == "11")
            {
                // Codes 11, 12, 14 and 15 each grant two of one prop, looked up by name, then save
                // and resume time.
                int prop_id0 = MoneyPropConfig.Instance.StringToPropId("FixBox");
                UserData.Instance.AddUserProp(prop_id0, 2, moneyGold.gold);
                RemoveUI();
                Time.timeScale = 1;

            }
            else if (s == "12")
            {
                int prop_id1 = MoneyPropConfig.Instance.StringToPropId("Speed");
                UserData.Instance.AddUserProp(prop_id1, 2, moneyGold.gold);
                RemoveUI();
                Time.timeScale = 1;
            }
            else if (s == "14")
            {
                int prop_id3 = MoneyPropConfig.Instance.StringToPropId("Shield");
                UserData.Instance.AddUserProp(prop_id3, 2, moneyGold.gold);
                RemoveUI();
                Time.timeScale = 1;
            }
            else if (s == "15")
            {
                int prop_id4 = MoneyPropConfig.Instance.StringToPropId("FirePower");
                UserData.Instance.AddUserProp(prop_id4, 2, moneyGold.gold);
                RemoveUI();
                Time.timeScale = 1;
            }
            else if (s == "16")
            {//补给包
                // Code 16 grants two of each of the four props plus 50000 gold.
                isOK = true;
                int prop_id0 = MoneyPropConfig.Instance.StringToPropId("FixBox");
                int prop_id4 = MoneyPropConfig.Instance.StringToPropId("FirePower");
                int prop_id3 = MoneyPropConfig.Instance.StringToPropId("Shield");
                int prop_id1 = MoneyPropConfig.Instance.StringToPropId("Speed");
                UserData.Instance.AddUserProp(prop_id0, 2, moneyGold.gold);
                UserData.Instance.AddUserProp(prop_id4, 2, moneyGold.gold);
                UserData.Instance.AddUserProp(prop_id3, 2, moneyGold.gold);
                UserData.Instance.AddUserProp(prop_id1, 2, moneyGold.gold);
                UserData.Instance.AddGold(50000);
                RemoveUI();
                Time.timeScale = 1;
            }
            else if (s == "10")
            {//免费复活机会
                //使用一个体力护盾
                UIManager.shieldProp = 1f;
                // Code 10 puts the player into resurrection with a shield value of 1, resumes
                // time, and destroys the open ReviveShop(Clone) panel, which must exist.
                PlayerManager.playerState = PlayerManager.PlayerState.Resurrection;
                UIManager.useSkill = true;
                Time.timeScale = 1;
                GameObject go = GameObject.Find("UI Root (2D)").transform.FindChild("Camera").transform.FindChild("UIParent").transform.FindChild("ReviveShop(Clone)").gameObject;
                Debug.Log("GameObject go:" + go.ToString());
                NGUITools.Destroy(go);
                isOK = true;
            }
            else if (s == "17")
            {//免费技能1次
                Time.timeScale = 1;
            }
            else if (s == "18")
            {//第一种炮弹技能限次
                //第一种炮弹技能变为无限吃
                UIManager.LimitFirst = true;
                // Each of codes 18 to 20 turns on its limit flag and counts its counter down. When
                // the counter reaches zero or below, it is reset to a limit value; for example,
                // num0 at 1 becomes 0 and is then reset to limitnum0.
                UIManager.num0--;
                if (UIManager.num0 <= 0)
                {
                    UIManager.num0 = UIManager.limitnum0;
                }
                Time.timeScale = 1;
            }
            else if (s == "19")
            {//第二种炮弹技能限次
                //第二种炮弹技能变为无限吃
                UIManager.LimitSecond = true;
                UIManager.num1--;
                if (UIManager.num1 <= 0)
                {
                    UIManager.num1 = UIManager.limitnum2;
                }
                Time.timeScale = 1;
            }
            else if (s == "20")
            {//第三种炮弹技能限次
                //第三种炮弹技能变为无限吃
                UIManager.LimitThird = true;
                UIManager.num2--;
                if (UIManager.num2 <= 0)
                {
                    UIManager.num2 = UIManager.limitnum2;
                }
                Time.timeScale = 1;
            }

            else if (s == "106")
            {//不购买
                // Codes 106, 113 and 115 return early. Code 105 only pauses time.
                Time.timeScale = 1;
                return;
            }
            else if (s == "105")
            {
                Time.timeScale = 0;
            }
            else if (s == "113")
            {
                // The Load coroutine runs on this object, and the Loading(Clone) panel must exist
                // under UIParent.
                StartCoroutine(GameObject.Find("UI Root (2D)").transform.FindChild("Camera").transform.FindChild("UIParent").transform.FindChild("Loading(Clone)").GetComponent<Loading>().Load());
                Time.timeScale = 1;
                return;
            }

            // This second chain runs after the first for any code that did not return. In practice
            // it only matters for 102 and 115. For 102, the plugin is queried with "109" and
            // called with "109" when the first reply field is "0" or "1".
            if (s == "102")
            {
                string[] result = U3dCallSDKReturnString("109", new string[] { "109" }).Split(new char[] { ',' });

                if (result[0] == "0" || result[0] == "1")
                {
                    //设置计费点时联网
                    U3dCallSDK("109", new string[] { "109" });
                }
            }
            else if (s == "115")
            {
                Time.timeScale = 1;
                return;
            }
        }
    }

    public void RemoveUI()
    {
        // Saving is the only thing done here, so every purchase callback writes the save right
        // away.
        GameData.Instance.WriteUserData();
    }



    /// <summary>
    /// Same packing and error handling as U3dCallSDK, but it calls the plugin's
    /// U3dCallSDKReissueProp method.
    /// </summary>
    public static void U3dCallSDKReissueProp(string funcName, params object[] obj)
    {
        try
        {
            string str = string.Empty;
            //赋值到str
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    str += obj[i].ToString() + ",";
                }
            }
            Debug.Log(funcName + ":U3dCallSDKReissueProp:" + str);

            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            string param1 = "strNull";
            string param2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                param1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                param1 = obj[0].ToString();
                param2 = obj[1].ToString();
            }
            U3dPlugin.CallStatic("U3dCallSDKReissueProp", new object[] { funcName, param1, param2 });
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    public void U3dCallSDKReissuePropSuccess(string s)
    {
        // s is a '|'-separated list of codes; for example, "2|16" grants 15000 gold and then the
        // supply pack. A null s throws here. This is outside any try block.
        string[] propArr = s.Split(new char[] { '|' });
        foreach (var item in propArr)
        {
            Debug.Log("补发道具:" + item);
            MoneyGold moneyGold = MoneyGoldConfig.Instance.getMoneyGoldByItemId((int)MilitaryWealth.gold);
            if (!string.IsNullOrEmpty(item))
            {
                // The codes match SDKCallU3D, but props come in fours instead of twos. Only the
                // save is written: no UI, time or isOK changes.
                if (item == "2")
                {
                    UserData.Instance.AddGold(15000);
                    GameData.Instance.WriteUserData();
                }
                else if (item == "3")
                {
                    UserData.Instance.AddGold(35000);
                    GameData.Instance.WriteUserData();
                }
                else if (item == "4")
                {
                    UserData.Instance.AddGold(80000);
                    GameData.Instance.WriteUserData();
                }
                else if (item == "11")
                {
                    int prop_id0 = MoneyPropConfig.Instance.StringToPropId("FixBox");
                    UserData.Instance.AddUserProp(prop_id0, 4, moneyGold.gold);
                    GameData.Instance.WriteUserData();
                }
                else if (item == "12")
                {
                    int prop_id1 = MoneyPropConfig.Instance.StringToPropId("Speed");
                    UserData.Instance.AddUserProp(prop_id1, 4, moneyGold.gold);
                    GameData.Instance.WriteUserData();
                }
                else if (item == "14")
                {
                    int prop_id3 = MoneyPropConfig.Instance.StringToPropId("Shield");
                    UserData.Instance.AddUserProp(prop_id3, 4, moneyGold.gold);
                    GameData.Instance.WriteUserData();
                }
                else if (item == "15")
                {
                    int prop_id4 = MoneyPropConfig.Instance.StringToPropId("FirePower");
                    UserData.Instance.AddUserProp(prop_id4, 4, moneyGold.gold);
                    GameData.Instance.WriteUserData();
                }
                else if (item == "16")
                {//补给包
                    int prop_id0 = MoneyPropConfig.Instance.StringToPropId("FixBox");
                    int prop_id4 = MoneyPropConfig.Instance.StringToPropId("FirePower");
                    int prop_id3 = MoneyPropConfig.Instance.StringToPropId("Shield");
                    int prop_id1 = MoneyPropConfig.Instance.StringToPropId("Speed");
                    UserData.Instance.AddUserProp(prop_id0, 4, moneyGold.gold);
                    UserData.Instance.AddUserProp(prop_id4, 4, moneyGold.gold);
                    UserData.Instance.AddUserProp(prop_id3, 4, moneyGold.gold);
                    UserData.Instance.AddUserProp(prop_id1, 4, moneyGold.gold);
                    UserData.Instance.AddGold(50000);
                    GameData.Instance.WriteUserData();
                }
                else
                {
                    // Empty items from "||" or a trailing '|' are skipped. Any other unknown item
                    // ends the whole loop, so the items after it are not granted.
                    return;
                }
            }
        }
    }
}
