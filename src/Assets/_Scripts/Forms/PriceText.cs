/*
 * Each time this object is enabled, fills its Text with the localized "price" label and the stored
 * price.
 */
using UnityEngine;
using UnityEngine.UI;

public class PriceText : MonoBehaviour
{
	[SerializeField]
	private string m_Price;

	void OnEnable()
	{

		GetComponent<Text>().text = LocalizationManager.GetString("price") + ": " + m_Price;
	}
}
