/*
 * Holds one static GameObject reference, null until some code assigns it.
 */
using UnityEngine;

// 发起购买的界面
public class MMPurchase {
	public static GameObject obj;
}
