using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using FenveFen;
using UnityEngine.SceneManagement;

/// <summary>
/// Контроллер магазина
/// </summary>
public class ShopController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The most recently awakened controller is the one referenced here.
    /// </summary>
    public static ShopController instance; // Singleton инстанс контроллера
    /// <summary>
    /// An optional filter that is set before the shop opens. LoadItems uses it once and then clears
    /// it, so the next visit shows every item.
    /// </summary>
    public static int[] itemsIds; // Ids предметов для отображения в магазине
    [SerializeField] // Префаб предмета на сцене магазина
    private GameObject m_ItemPrefab;
    
    [SerializeField] // Объект, в котором расположены предметы
    private Transform m_ItemTarget;

    [SerializeField] // Префаб реквезита для сцены магазина
    private GameObject m_RequisitesPrefab;

    [SerializeField] // Родитель реквезита для сцены магазина
    private Transform m_RequisitesTarger;

    [SerializeField] // Панель с попапом
    private GameObject m_PopupWindow;
    
    // UnityEngine.UI.Image, отображаемое при окне покупки товара
    private Image m_PopupImage; 

    // UnityEngine.UI.Text, отображаемое при окне покупки товара
    private Text m_PopupPrice;

    /// <summary>
    /// Текущий товар, выбранный в магазине
    /// </summary>
    private int m_PopupCurrentItem; 

    private GameObject m_TempGameObject;

    [SerializeField] // Иконка для активной кнопки
    private Sprite m_EnableButton;
    public Sprite enableButton
    {
        get
        {
            return m_EnableButton;
        }
    }

    [SerializeField] // Иконка для неактивной кнопки
    private Sprite m_DisableButton;
    public Sprite disableButton
    {
        get
        {
            return m_DisableButton;
        }
    }

    [SerializeField] // Текстовое поле для отображения монет
    private Text m_CoinsText;

    [SerializeField] // UIUpAlign для показа списка
    private UIUpAlign m_ScrollAlign;

    [SerializeField] // Вкладки
    private GameObject[] m_Tabs;

    private int m_CurrentTabId = -1; // Id текущей вкладки

    [SerializeField] // Плашка "Нет больше нарядов"
    private GameObject m_NoMoreItems;

    [SerializeField] 
    private AudioSource m_AudioSource;
    public AudioSource audioSource
    {
        get
        {
            return m_AudioSource;
        }
    }

    [SerializeField] // SceneId назад по умолчанию
    private Scenes m_BackScene = Scenes.Map;
    [SerializeField] // Коллекция доступных предметов
    private List<Item> m_AviableItems = new List<Item>();
    [SerializeField] // Коллекция реквезитов
    private List<Item> m_Requisites = new List<Item>();

    [SerializeField] 
    private RectTransform m_ScrollRect;

    [SerializeField] // Коллекция объектов Item на сцене
    private List<ShopItemObject> m_ItemObjects = new List<ShopItemObject>();

    private void Awake()
    {
        instance = this; // Инициализация singleton
        // When a filter is set, Back always leads to Map, whatever value the inspector holds.
        if (itemsIds != null)
            if (itemsIds.Length > 0)
                m_BackScene = Scenes.Map;

        // Must run before InitCoins, which initialises the buttons of the created items, and
        // before the empty check below.
        LoadItems(); // Загружаем предметы
        // Expects the popup's child 1 to hold the image as child 0 and the price text as child 1.
        m_PopupImage = m_PopupWindow.transform.GetChild(1).GetChild(0).GetComponent<Image>();
        m_PopupPrice = m_PopupWindow.transform.GetChild(1).GetChild(1).GetComponent<Text>();
        
        InitCoins(); // Записываем доступные монеты
        OpenTab(0); // Открываем вкладку

        if (m_AviableItems.Count == 0)
        {
            m_NoMoreItems.SetActive(true);
        }

        // On each idle callback, plays "hp-49" if the list has scrolled since the last callback
        // and "hp-50" if it has not. The captured tempPos is updated every time.
        Vector2 tempPos = m_ScrollRect.anchoredPosition;
        AFKManager.instance.Init(() =>
        {
            if (!tempPos.Equals(m_ScrollRect.anchoredPosition))
            {
                AudioController.PlayStream(audioSource, "hp-49");
            }
            else
            {
                AudioController.PlayStream(audioSource, "hp-50");
            }
            tempPos = m_ScrollRect.anchoredPosition;
        });

        StartCoroutine(InitPositionCoroutine());
    }

    private IEnumerator InitPositionCoroutine()
    {
        // Waits until the end of the frame so the new item objects are laid out before aligning
        // the list.
        yield return new WaitForEndOfFrame();
        m_ScrollAlign.SetLayoutVertical();
        m_ScrollAlign.Init();
    }

    /// <summary>
    /// Инициализация позиций ScrollRect
    /// </summary>
    public void InitPosition()
    {
        StartCoroutine(InitPositionCoroutine());
    }

    /// <summary>
    /// Инициализация монет
    /// </summary>
    private void InitCoins()
    {
        m_CoinsText.text = Player.instance.coins.ToString();
        for (int i = 0; i < m_ItemObjects.Count; i++)
        {
            m_ItemObjects[i].InitButton();
        }
    }

    public void LoadItems()
    {
        // Записываем первичные предметы
        Item[] tempItems = Player.instance.itemsDB;
        // Items below their max state go to the shop, filtered by itemsIds when it is set. Maxed
        // items always become requisites. BuyItem uses one index for m_AviableItems, m_ItemObjects
        // and the children of m_ItemTarget, so these three must stay in the same order.
        for (int i = 0; i < tempItems.Length; i++)
        {
            if (itemsIds != null && itemsIds.Length > 0)
            {
                if (!tempItems[i].isMaxState)
                {
                    if (System.Array.Exists(itemsIds, (x) => x == tempItems[i].id))
                    {
                        m_AviableItems.Add(tempItems[i]); // Записываем в коллекцию доступных предметов

                        // Отображаем предмет
                        m_TempGameObject = Instantiate(m_ItemPrefab);
                        m_TempGameObject.transform.SetParent(m_ItemTarget);
                        // SetParent keeps world scale by default, so local scale is reset to one
                        // after reparenting.
                        m_TempGameObject.transform.localScale = Vector3.one;
                        ShopItemObject tempShopItem = m_TempGameObject.GetComponent<ShopItemObject>();
                        tempShopItem.Init(tempItems[i]);
                        m_ItemObjects.Add(tempShopItem);
                    }
                }
                else // Если товар куплен полностью
                {
                    AddRequisites(tempItems[i]);
                }
            }
            else
            {
                if (!tempItems[i].isMaxState)
                {
                    m_AviableItems.Add(tempItems[i]); // Записываем в коллекцию доступных предметов

                    // Отображаем предмет
                    m_TempGameObject = Instantiate(m_ItemPrefab);
                    m_TempGameObject.transform.SetParent(m_ItemTarget);
                    m_TempGameObject.transform.localScale = Vector3.one;
                    ShopItemObject tempShopItem = m_TempGameObject.GetComponent<ShopItemObject>();
                    tempShopItem.Init(tempItems[i]);
                    m_ItemObjects.Add(tempShopItem);
                }
                else // Если товар куплен полностью
                {
                    AddRequisites(tempItems[i]);
                }
            }
        }

        // Clears the filter so it applies to this load only.
        if (itemsIds != null)
            if (itemsIds.Length > 0)
                itemsIds = null;
    }

    /// <summary>
    /// Добавляем реквезит
    /// </summary>
    /// <param name="item">Предмет</param>
    public void AddRequisites(Item item)
    {
        m_TempGameObject = Instantiate(m_RequisitesPrefab);
        m_TempGameObject.transform.SetParent(m_RequisitesTarger);
        // Resets local scale after reparenting for the same reason as the shop items.
        m_TempGameObject.transform.localScale = Vector3.one;
        m_TempGameObject.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite; // Установка спрайта
        
        m_Requisites.Add(item); // Запиываем в коллекцию реквезитов
    }
    
    /// <summary>
    /// Открытие окна покупки
    /// </summary>
    /// <param name="id">Id предмета, по которому будет открыто окно</param>
    public void OpenWindow(int id)
    {
        AFKManager.instance.InitAFKTimer();

        // Находим индекс для выбранного предмета
        m_PopupCurrentItem = m_AviableItems.FindIndex((x) => x.id == id);
        // The popup opens only when the item is affordable. Otherwise the "hp-51" line plays and
        // m_PopupCurrentItem still points at this item.
        if (m_AviableItems[m_PopupCurrentItem].price <= Player.instance.coins)
        {
            AudioController.PlayStream(audioSource, "hp-52");
            m_PopupImage.sprite = m_AviableItems[m_PopupCurrentItem].sprite;
            m_PopupPrice.text = m_AviableItems[m_PopupCurrentItem].price.ToString();
            m_PopupWindow.SetActive(true);
        }
        else
        {
            AudioController.PlayStream(audioSource, "hp-51");
        }
    }

    /// <summary>
    /// Открытие вкладки
    /// </summary>
    /// <param name="id">Id Вкладки, которую необходимо открыть</param>
    public void OpenTab(int id)
    {
        // Ids past the last tab are ignored, and reopening the current tab does nothing.
        if (m_Tabs.Length <= id)
            return;
        if (m_CurrentTabId != id)
        {
            if (m_CurrentTabId != -1)
                m_Tabs[m_CurrentTabId].SetActive(false);
            m_CurrentTabId = id;
            m_Tabs[m_CurrentTabId].SetActive(true);
        }
    }

    /// <summary>
    /// Метод, вызываемый при необходимости купить предмет
    /// </summary>
    public void BuyItem()
    {
        // Checks the coins again because the balance can change between opening the popup and
        // buying.
        if (m_PopupCurrentItem != -1 && Player.instance.coins >= m_AviableItems[m_PopupCurrentItem].price)
        {
            // Items with stages (maxState > 0) stay in the shop until the last stage is bought.
            // Other items move to requisites after a single purchase.
            if (m_AviableItems[m_PopupCurrentItem].maxState > 0)
            {
                // Производим "покупку предмета"
                if (m_AviableItems[m_PopupCurrentItem].OpenItem())
                {
                    // Переключаем на другое состояние
                    m_ItemTarget.GetChild(m_PopupCurrentItem).GetComponent<ShopItemObject>().InitStates();

                    // Снимаем монеты
                    Player.instance.coins -= m_AviableItems[m_PopupCurrentItem].price;

                    // Проверяем, был ли куплен предмет полностью
                    if (m_AviableItems[m_PopupCurrentItem].isMaxState)
                    {
                        // Записываем предмет временно
                        Item tempItem = m_AviableItems[m_PopupCurrentItem];

                        // Уничтожаем объект
                        Destroy(m_ItemTarget.GetChild(m_PopupCurrentItem).gameObject);

                        // Удаляем предмет
                        m_AviableItems.RemoveAt(m_PopupCurrentItem);

                        // Удаляем объект
                        m_ItemObjects.RemoveAt(m_PopupCurrentItem);

                        // Добавляем реквезит в коллекцию
                        AddRequisites(tempItem);

                        // Проверяем кол-во доступных товаров
                        InitItems();
                    }

                    // Обновляем монеты
                    InitCoins();
                }
            }
            else
            {
                // Производим "покупку предмета"
                if (m_AviableItems[m_PopupCurrentItem].OpenItem())
                {
                    // Снимаем монеты
                    Player.instance.coins -= m_AviableItems[m_PopupCurrentItem].price;

                    // Записываем предмет временно
                    Item tempItem = m_AviableItems[m_PopupCurrentItem];

                    // Уничтожаем объект
                    Destroy(m_ItemTarget.GetChild(m_PopupCurrentItem).gameObject);

                    // Удаляем предмет
                    m_AviableItems.RemoveAt(m_PopupCurrentItem);

                    // Удаляем объект
                    m_ItemObjects.RemoveAt(m_PopupCurrentItem);

                    // Добавляем реквезит в коллекцию
                    AddRequisites(tempItem);

                    // Проверяем кол-во доступных товаров
                    InitItems();

                    // Обновляем монеты
                    InitCoins();
                }
            }
        }
    }

    /// <summary>
    /// Инициализация доступных товаров
    /// </summary>
    private void InitItems()
    {
        // An empty shop shows the "no more items" banner. Otherwise tab 1 opens.
        if (m_AviableItems.Count == 0) { m_NoMoreItems.SetActive(true); }
        else
        {
            // Открываем вкладку с индексом 1
            OpenTab(1);
        }
    }

    /// <summary>
    /// Метод, вызываемый при нажатии на кнопку назад
    /// </summary>
    public void ButtonBack()
    {
        SceneLoader.Instance.SwitchToScene(m_BackScene);
    }
}
