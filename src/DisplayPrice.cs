/*
 * Shows the given price as text in this object's Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayPrice : MonoBehaviour
{
	public void setPrice(int price)
	{
		GetComponent<Text>().text = price.ToString();
	}
}
