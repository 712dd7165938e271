/*
 * Shows the PlayerPrefs values "znzbaoshi" and "wanjiadengji" in two text meshes, each after a
 * fixed prefix; a missing key shows 0.
 */
using UnityEngine;

public class paiming : MonoBehaviour {


	public TextMesh zuoshipaiming;
	public TextMesh dengjipaiming;
	public static int znzbaoshi;
	public static int wanjiadengji;
	void Start () 
	{
	
		zuoshipaiming.text="水晶"+PlayerPrefs.GetInt("znzbaoshi");
		dengjipaiming.text="等级"+PlayerPrefs.GetInt("wanjiadengji");
		
	}
	


}
