/*
 * A click on this object's collider activates lianjie and all its children.
 */
using UnityEngine;

public class shopcuxiao3 : MonoBehaviour 

{
	

	public GameObject lianjie;
	public iap_con iap_con;
	public static int znzbaoshi;
	
	public GameObject zhifuchenggong;
	public GameObject guanbigouxuan;
	public GameObject guanbipengzhuang;
	public GameObject mianbanguanbi;
	
	/// <summary>
	/// This class neither reads nor writes these static ints; any other class can reach them
	/// through the type name.
	/// </summary>
	public static int yifu18000A2;
	public static int yifu36000A3;
	public static int yifu36000A4;
	public static int yifu36000A5;
	public static int yifu18000A6;
	public static int yifu18000A7;
	public static int yifu91800A8;
	public static int yifu91800A9;
	public static int yifu91800A10;
	public static int yifu180000A11;
	public static int yifu269998A12;
	public static int yifu269998A13;
	
	/// <summary>
	/// Like the fields above, these static counters are only declared here and get their default
	/// value of 0.
	/// </summary>
	public static int heituzisuipian;
	public static int wsjsuipian;
	public static int baimonvsuipian;
	public static int nvpusuipian;
	public static int baituzisuipian;
	public static int kaiselinsuipian;
	public static int laoshisuipian;
	public static int gongfusuipian;
	public static int piyisuipian;
	public static int hushisuipian;
	public static int molikasuipian;
	public static int saobasuipian;
	public static int longnvsuipian;
	
	void OnMouseDown()
	{
		
		// SetActiveRecursively also turns on every child of lianjie.
		lianjie.SetActiveRecursively(true);
		
	}
}
