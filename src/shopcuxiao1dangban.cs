/*
 * Decides in Awake whether to remove the dangban object, using four PlayerPrefs values with
 * defaults. It is destroyed if yifu36000A3 is 1 and baimonvdengji is at most 3, or if yifu18000A2
 * is 1 and heituzidengji is at most 2. With no keys stored, the defaults 0, 1, 3 and 2 fail the
 * first test and pass the second, so dangban is destroyed.
 */
using UnityEngine;

public class shopcuxiao1dangban : MonoBehaviour
 {

	public static int znzbaoshi;
	public static int wanjiadengji;
	public static int yincangfuzhuangdangban;
	public static int heituzidengji;
	public static int baimonvdengji;

	public static int yifu18000A2;
	public static int yifu36000A3;
	
	public GameObject dangban;
	void Awake () 
	{	heituzidengji=PlayerPrefs.GetInt("heituzidengji",2);
		baimonvdengji=PlayerPrefs.GetInt("baimonvdengji",3);
		
		yifu36000A3=PlayerPrefs.GetInt("yifu36000A3",0);
		yifu18000A2=PlayerPrefs.GetInt("yifu18000A2",1);
		
		if(yifu36000A3==1&&baimonvdengji<=3)
		{
			Destroy(dangban);
		}
		else if(yifu18000A2==1&&heituzidengji<=2)
		{
			Destroy(dangban);
		}
		
	}

}
