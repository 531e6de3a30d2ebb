/*
 * Writes the given money amount as text into this object's Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayMoneyCount : MonoBehaviour
{
	public void displayInGameMoney(int money)
	{
		GetComponent<Text>().text = money.ToString();
	}
}
