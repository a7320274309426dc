/*
 * Fills a shop tile from an Item by position in its child hierarchy and opens the item's window on
 * a tap that does not drag. It also plays the item's audio description.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopItemObject : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    [SerializeField]
    private Item m_Item;


    private bool m_HasEnoughMoney;


    public void Init(Item item)
    {
        m_Item = item;

        // Expects a fixed child layout. Child 0/0 is the icon, child 1 is the name, child 2 is the
        // price button with its text at 2/0, and child 3 holds the state markers.
        transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = item.sprite;
        transform.GetChild(1).GetComponent<Text>().text = item.name;
        transform.GetChild(2).GetChild(0).GetComponent<Text>().text = item.price.ToString();

        InitButton();

        InitStates();
    }

    public void InitButton()
    {
        // Coins equal to the price count as enough.
        if (Player.instance.coins >= m_Item.price)
        {
            transform.GetChild(2).GetComponent<Image>().sprite = ShopController.instance.enableButton;
            m_HasEnoughMoney = true;
        }
        else
        {
            transform.GetChild(2).GetComponent<Image>().sprite = ShopController.instance.disableButton;
            m_HasEnoughMoney = false;
        }
    }

    public void InitStates()
    {
        if (m_Item.maxState > 0)
        {
            if (m_Item.state > 0)
            {
                // Turns the first state markers white, so child 3 needs at least as many children
                // as the item's state value.
                for (int i = 0; i < m_Item.state; i++)
                {
                    transform.GetChild(3).GetChild(i).GetComponent<Image>().color = Color.white;
                }
            }

            transform.GetChild(3).gameObject.SetActive(true);
        }
    }



    public void OpenWindow()
    {
        ShopController.instance.OpenWindow(m_Item.id);
    }


    /// <summary>
    /// Is static and shared by every tile. Release must match the press position for the window to
    /// open.
    /// </summary>
    private static Vector2 m_TouchPosition;
    
    
    public void OnPointerDown(PointerEventData eventData)
    {
        m_TouchPosition = eventData.pressPosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
		if(m_TouchPosition == eventData.position)
		{
			OpenWindow();
		}
    }


    public void AudioDescription()
    {
        // Stops any streams that are playing before it starts this item's sound.
        AudioController.ReleaseStreams();
        AudioController.PlayStream(ShopController.instance.audioSource, m_Item.sounds, 0f, false);
    }

}
