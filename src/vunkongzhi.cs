/*
 * On mouse down, writes 1 to 5 into the static guanggao and the PlayerPrefs key guanggao when
 * anniu is named "1" through "5"; any other name changes nothing.
 */
using UnityEngine;

public class vunkongzhi : MonoBehaviour {
	public GameObject anniu;
	/// <summary>
	/// Shares the PlayerPrefs key guanggao with vunanniu but is a separate static field from
	/// vunanniu.guanggao.
	/// </summary>
	public static int guanggao;
	void OnMouseDown()
	{

		if (anniu.name == "1")
		{
			guanggao = PlayerPrefs.GetInt("guanggao", 0);
			guanggao = 1;
			PlayerPrefs.SetInt("guanggao", guanggao);
		}
		if (anniu.name == "2")
		{
			guanggao = PlayerPrefs.GetInt("guanggao", 0);
			guanggao = 2;
			PlayerPrefs.SetInt("guanggao", guanggao);
		}
		if (anniu.name == "3")
		{
			guanggao = PlayerPrefs.GetInt("guanggao", 0);
			guanggao = 3;
			PlayerPrefs.SetInt("guanggao", guanggao);

		}
		if (anniu.name == "4")
		{
			guanggao = PlayerPrefs.GetInt("guanggao", 0);
			guanggao = 4;
			PlayerPrefs.SetInt("guanggao", guanggao);
		}
		if (anniu.name == "5")
		{
			guanggao = PlayerPrefs.GetInt("guanggao", 0);
			guanggao = 5;
			PlayerPrefs.SetInt("guanggao", guanggao);
		}

	}
}
