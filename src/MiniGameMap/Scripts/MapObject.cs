/*
 * A clickable map building that opens a scene once the player owns every item it requires. Start
 * fills the item panel with the required item sprites, whitens the owned ones and counts them.
 * OnClick either switches scene, after the building's sound if one is set, or toggles the item
 * panel. The static MapController.nextSceneInited flag blocks further clicks after a scene switch
 * has been scheduled.
 */
using UnityEngine;
using UnityEngine.UI;
using FenveFen;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MapObject : MonoBehaviour
{
    int m_ID;

    [SerializeField]
    Scenes m_ObjectScene;

    [SerializeField]
    int[] m_RequiredItemIds;

    int m_ActiveItemsCount;

    [SerializeField]
    Transform m_ItemPanel;

    public bool m_IsActive
    {
        get
        {
            // With no required ids, 0 equals 0, so the object is active from the start.
            return (m_ActiveItemsCount == m_RequiredItemIds.Length) ? true : false;
        }
    }

    public Transform panel
    {
        get
        {
            return m_ItemPanel;
        }
    }

    [SerializeField]
    string m_Sound;

    Tween m_Tween;

    //EditorButton
    [ContextMenu("Instantiate required items")]
    public void InstantiateItems()
    {
        if (m_RequiredItemIds.Length > 0)
        {
            for (int i = 0; i < m_RequiredItemIds.Length; i++)
            {
                // Editor-only helper. It expects the first child's second child to hold one Image
                // per required id, in the same order as m_RequiredItemIds.
                transform.GetChild(0).GetChild(1).GetChild(i).GetComponent<Image>().sprite = Player.instance.itemsDB[m_RequiredItemIds[i]].sprite;
            }
        }
    }

    void Start ()
    {
        m_ActiveItemsCount = 0;

        if (m_RequiredItemIds.Length > 0)
        {
            GameObject tempObj;
            Image tempImage;

            for (int i = 0; i < m_RequiredItemIds.Length; i++)
            {
                tempObj = m_ItemPanel.GetChild(1).GetChild(i).gameObject;
                tempImage = tempObj.GetComponent<Image>();
                tempImage.sprite = Player.instance.itemsDB[m_RequiredItemIds[i]].sprite;

                // Only owned items are whitened and counted. Unowned icons keep the colour set on
                // the prefab.
                if (Item.IsItemExist(m_RequiredItemIds[i]))
                {
                    tempImage.color = Color.white;
                    m_ActiveItemsCount++;
                }
            }
        }
    }

    public void Init(int id)
    {
        m_ID = id;
    }

    public void Play()
    {
        SceneLoader.Instance.SwitchToScene(m_ObjectScene);
    }

    public void OnClick()
    {
        // A second click while the sound delay is still running pauses that pending call and
        // switches scene at once. The flag check below then returns.
        if(m_Tween != null)
        {
            if(m_Tween.IsPlaying())
            {
                m_Tween.Pause();
                SceneLoader.Instance.SwitchToScene(m_ObjectScene);
            }
        }

        if(MapController.nextSceneInited)
        {
            return;
        }

        if (m_IsActive)
        {
            if (!string.IsNullOrEmpty(m_Sound))
            {
                AudioController.ReleaseStreams();
                AudioController.PlaySound(m_Sound);
                MapController.nextSceneInited = true;
                // The delay equals the sound clip's length. The true argument makes the delayed
                // call ignore Time.timeScale.
                m_Tween = DOVirtual.DelayedCall(LanguageAudio.GetSoundByName(m_Sound).length, () => {
                    SceneLoader.Instance.SwitchToScene(m_ObjectScene);
                },true);
            }
            else
            {
                MapController.nextSceneInited = true;
                SceneLoader.Instance.SwitchToScene(m_ObjectScene);
            }
        }
        else
        {
            MapController.instance.InitAFKTimer();
            // The prompt sound plays only when the panel is about to open, not when it closes.
            if (!m_ItemPanel.gameObject.activeSelf)
            {
                AudioController.ReleaseStreams();
                AudioController.PlaySound("hp-46");
            }
            MapController.instance.OpenPanel(m_ID);
            m_ItemPanel.gameObject.SetActive(!m_ItemPanel.gameObject.activeSelf);
        }
    }

    public void OpenStore()
    {
        // Passes the required ids to the shop through a static field, which the shop reads later.
        ShopController.itemsIds = m_RequiredItemIds;
    }

    public void DisablePanel()
    {
        if(m_ItemPanel != null)
        {
            m_ItemPanel.gameObject.SetActive(false);
        }
    }

    public void EnablePanel()
    {
        if (m_ItemPanel != null)
        {
            m_ItemPanel.gameObject.SetActive(true);
        }
    }
}
