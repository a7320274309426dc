/*
 * Drives the studio menu. On start it adds up the per-room star counts saved in PlayerPrefs into
 * Player.instance.stars and lights the matching star icons. It shows coins, stars and pills, and
 * reveals rooms whose saved unlock flag is set and whose star threshold is still met. Each Load
 * handler works in two taps that share m_SelectedRoom, m_IsSceneLoaded and m_CurrentTween: the
 * first tap highlights the room, plays its voice clips and schedules the scene switch, and a
 * repeat tap on the same room switches at once. While the tutorial is unfinished, Start picks the
 * room itself.
 */
using UnityEngine;
using UnityEngine.UI;
using FenveFen;
using DG.Tweening;

/// <summary>
/// Контроллер студии(игрока)
/// </summary>
public class StudioController : MonoBehaviour
{
    /// <summary>
    /// Indexed by room number 0–10, as used by SelectRoom, Unlock and the Load methods. Child 0 is
    /// the highlight, child 1 holds the room's Button, and children named Sprite and Locked show
    /// the unlocked and locked looks.
    /// </summary>
    [SerializeField] // Подсвечивания комнат
    private GameObject[] m_RoomsSelect;
  
    [SerializeField] // Текст количества звезд
    private Text m_TextStars;

    [SerializeField] // Текст баланса игрока
    private Text m_TextCoins;   
    
    [SerializeField] // Текст количества таблеток
    private Text m_TextPills;

    /// <summary>
    /// Read in the order of m_StarKeyName, so there must be no more panels than its 11 keys. Each
    /// panel needs children star1 to star5, each with background and active children.
    /// </summary>
    [SerializeField] // Панели со звездами 
    private GameObject[] m_RoomsStar;

    /// <summary>
    /// Set by the first tap of any Load method and never cleared; together with m_SelectedRoom it
    /// decides whether a Load call switches scene at once.
    /// </summary>
    private bool m_IsSceneLoaded = false; // Проверка на загрузку сцены 
    /// <summary>
    /// The pending delayed switch from the last Load call. Every Load call pauses it first, so a
    /// room chosen earlier can't take over after another room is picked.
    /// </summary>
    private Tween m_CurrentTween; // Текущие твин
    /// <summary>
    /// PlayerPrefs keys holding each room's star count; their order is the order of m_RoomsStar,
    /// not the room numbers used elsewhere.
    /// </summary>
    private string[] m_StarKeyName = {"Star_MakeUp", "Star_Hotel", "Star_Wardrobe",
                                         "Star_Wedding", "Star_Tintamarresque", "Star_Ghetto",
                                         "Star_CabinetWardrob", "Star_Castle", "Star_Randomize",
                                         "Star_Observatory", "Star_Album"}; // Имена ключей звезд для комнат

    /// <summary>
    /// Index i pairs with m_CountStarsForUnlock[i] in Unlock: Unlock_Wedding (0) needs 10 stars and
    /// Unlock_Ghetto (2) needs 20.
    /// </summary>
    private string[] m_UnlokeKeyName = {"Unlock_Wedding","Unlock_Tintamarresque","Unlock_Ghetto",
                                           "Unlock_CabinetWardrob","Unlock_Castle","Unlock_Randomize",
                                           "Unlock_Observatory","Unlock_Album"}; // Имена ключей для открытие миниигр    
     
     /// <summary>
     /// Compared with Player.instance.stars using &gt;=, so a total equal to the threshold is
     /// enough.
     /// </summary>
     private int[] m_CountStarsForUnlock = {10,16,20,24,28,32,36}; // Количество звезд, которое необходимо для открытие комнаты

     /// <summary>
     /// -1 means nothing is highlighted yet, so SelectRoom has no previous highlight to switch off.
     /// </summary>
     private int m_SelectedRoom = -1; // Выбранная комната

    /// <summary>
    /// Проигрывание голоса диктктора и инициализация студии
    /// </summary>
    void Start()
    {
        // Until the Tutorial key exists, the menu runs the tutorial: room buttons are disabled and
        // the room for the current step opens by itself.
        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            // TutorialState defaults to 0 when never saved; only step 0 plays the intro clip hp-3.
            int currentState = PlayerPrefs.GetInt("TutorialState", 0);
            if (currentState == 0)
            {
                AudioController.PlaySound("hp-3");
            }
            for (int i = 0; i < m_RoomsSelect.Length; i++)
                m_RoomsSelect[i].transform.GetChild(1).GetComponent<Button>().interactable = false;

            // The wait is the length of hp-3 even on later steps, when that clip was not played.
            // Step 0 opens Wardrobe, 1 Tintamarresque and 2 MakeUp. Step 3 saves the Tutorial key
            // before opening Cabinet, so later visits skip this block. Any other step opens
            // nothing.
            DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-3").length, () =>
            {
                if (currentState == 0)
                {
                    this.LoadWardrobe();                    
                }
                else if (currentState == 1)
                {
                    this.LoadTintamarresque();
                }
                else if (currentState == 2)
                {
                    this.LoadMakeUp();
                }
                else if (currentState == 3)
                {
                    PlayerPrefs.SetInt("Tutorial", 1);
                    PlayerPrefs.Save();
                    this.LoadCabinet();
                }
            });
        }
                    
        int count = 0;                
        // The total is rebuilt from zero on every start rather than added to the stored value; a
        // room without a key counts as 0.
        Player.instance.stars = 0;
        Player.instance.isRandomLevel = false;
        for (int i = 0; i < m_RoomsStar.Length; i++)
        {
            if (PlayerPrefs.HasKey(m_StarKeyName[i]))
            {
                count = PlayerPrefs.GetInt (m_StarKeyName [i]);     // получаем кол-во звезд для данной комнаты    
            }
            else
            {
                count = 0;
            }
            
            // For example, keys holding 3, 0 and 5 give a total of 8.
            Player.instance.stars += count;
            chekStars(m_RoomsStar [i], count);                          // Отображаем соотестсвующее кол-во звезд
        }
        
        m_TextCoins.text = Player.instance.coins.ToString();
        m_TextStars.text = Player.instance.stars.ToString();
        m_TextPills.text = Player.instance.pills.ToString();

        // Открытие комнат при определенных условиях
        for (int i = 0; i < m_UnlokeKeyName.Length; i++)
        {
            // The saved flag alone does not reveal a room: Unlock checks the rebuilt total against
            // the threshold again. Key 0 is Wedding (room 5) and key 1 Tintamarresque (room 1).
            // From key 2 on, the room is key + 4, so key 2 gives room 6, Ghetto. These are the
            // same pairs the UnLocked handlers pass.
            if (PlayerPrefs.HasKey(m_UnlokeKeyName[i]) && PlayerPrefs.GetInt (m_UnlokeKeyName[i]) == 1)
            {
                if (i == 0)
                {
                    Unlock (5,i);
                }
                else if(i == 1)
                {
                    Unlock (1,i);
                }
                else
                {
                    Unlock (i + 4,i);
                }
            }
        }
    }

    /// <summary>
    /// Проверка количества собранных звезд и отображение их в сцене
    /// </summary>
    /// <param name="obj">Панель со звездами</param>
    /// <param name="count">Количество собранных звезд</param>
    private void chekStars (GameObject obj, int count)
    {
        // Only turns stars on, never off, from star1 up to the count. Unlit stars rely on the
        // panel's state in the scene. A count of 3 lights star1 to star3, counts above 5 light all
        // five, and 0 or less lights none.
        if (count >= 1)
        {
            obj.transform.FindChild ("star1").transform.FindChild ("background").gameObject.SetActive (false);
            obj.transform.FindChild ("star1").transform.FindChild ("active").gameObject.SetActive (true);
        }

        if (count >= 2)
        {
            obj.transform.FindChild ("star2").transform.FindChild ("background").gameObject.SetActive (false);
            obj.transform.FindChild ("star2").transform.FindChild ("active").gameObject.SetActive (true);
        }

        if (count >= 3)
        {
            obj.transform.FindChild ("star3").transform.FindChild ("background").gameObject.SetActive (false);
            obj.transform.FindChild ("star3").transform.FindChild ("active").gameObject.SetActive (true);
        }

        if (count >= 4)
        {
            obj.transform.FindChild ("star4").transform.FindChild ("background").gameObject.SetActive (false);
            obj.transform.FindChild ("star4").transform.FindChild ("active").gameObject.SetActive (true);
        }

        if (count >= 5)
        {
            obj.transform.FindChild ("star5").transform.FindChild ("background").gameObject.SetActive (false);
            obj.transform.FindChild ("star5").transform.FindChild ("active").gameObject.SetActive (true);
        }
    }

    /// <summary>
    /// Метод для переход на выбранную комнату
    /// </summary>
    /// <param name="targetScene">Целевая сцена</param>
    private void LoadScene(Scenes targetScene)
    {
        SceneLoader.Instance.SwitchToScene(targetScene);
    }

    /// <summary>
    /// Метод для подсвечивания выбраной комнаты 
    /// </summary>
    /// <param name="childIndex"> Индекс комнаты, которую пользователь выбрает </param>
    public void SelectRoom(int childIndex)
    {
        AudioController.PlaySound("roomClick");

        // Switching off the previous highlight before showing the new one keeps exactly one room
        // highlighted; childIndex must be a valid index into m_RoomsSelect.
        if (m_SelectedRoom != -1)
        {
            m_RoomsSelect[m_SelectedRoom].transform.GetChild(0).gameObject.SetActive(false);
        }
        // This also feeds the Load methods' repeat-tap check: once any Load call has run, a room
        // highlighted here switches at once on its own Load call.
        m_SelectedRoom = childIndex;
        m_RoomsSelect[m_SelectedRoom].transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Открытие мини-игры комнаты
    /// </summary>
    public void UnLockedWedding()
    {       
        // Each button handler passes a room number and its key index, matching the pairs Start
        // uses when it restores saved unlocks.
        Unlock (5,0);
    }

    /// <summary>
    /// Открытие мини-игры комнаты
    /// </summary>
    public void UnLockedTintamarresque()
    {       
        Unlock(1,1);
    }

    /// <summary>
    /// Открытие мини-игры комнаты
    /// </summary>
    public void UnLockedGhetto()
    {        
        Unlock(6,2);
    }
    
    /// <summary>
    /// Открытие мини-игры комнаты
    /// </summary>
    public void UnLockedCabinetWardrobe()
    {        
        Unlock(7,3);
    }

    /// <summary>
    /// Открытие мини-игры комнаты
    /// </summary>
    public void UnLockedCastle()
    {        
        Unlock(8,4);
    }

    /// <summary>
    /// Открытие мини-игры комнаты
    /// </summary>
    public void UnLockedRandomize()
    {        
        Unlock(9,5);
    }

    /// <summary>
    /// Открытие мини-игры комнаты
    /// </summary>
    public void UnLockedObservatory()
    {        
        Unlock(10,6);
    }

    /// <summary>
    /// Разблокировка миниигры
    /// </summary>
    /// <param name="room">Порядковый номер комнаты</param>
    /// <param name="value">Индекс ключа разблокировки и необходимого количества звезд</param>
    private void Unlock (int room,int value)
    {
        // value indexes both m_CountStarsForUnlock and m_UnlokeKeyName, and room indexes
        // m_RoomsSelect. With 16 stars, Unlock(1,1) reveals room 1 and saves Unlock_Tintamarresque
        // = 1; with 15 it changes and saves nothing.
        if (Player.instance.stars >= m_CountStarsForUnlock[value])
        {
            m_RoomsSelect[room].transform.FindChild("Sprite").gameObject.SetActive(true);
            m_RoomsSelect[room].transform.FindChild("Locked").gameObject.SetActive(false);

            PlayerPrefs.SetInt(m_UnlokeKeyName[value],1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Методы для перехоа на миниигры.Сначала Воспроизводится голос соредоточения на сцене, а после загружается запрашиваемая сцена.
    /// </summary>
    public void LoadWardrobe()
    {
        // Pausing first stops any switch scheduled by an earlier Load call, so only the latest
        // choice can change scene.
        m_CurrentTween.Pause();
        // A second call for the room already chosen skips the voice clips and switches now.
        if(m_IsSceneLoaded && m_SelectedRoom == 0)
        {
            LoadScene (Scenes.MiniGameWardrobe);            
        }
        else
        {
            // Sets m_SelectedRoom to 0, which arms the repeat-tap check above for the next call.
            SelectRoom (0);            
            AudioController.ReleaseStreams();
            // ReleaseStreams runs before hp-4 and hp-5 play. The float PlaySound returns is used
            // as the delay before the switch, so the scene changes after the voice instead of
            // cutting it off.
            float time = AudioController.PlaySound (new string[] {"hp-4","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                LoadScene (Scenes.MiniGameWardrobe);
            });                
            m_IsSceneLoaded = true;
        }            
    }

    public void LoadTintamarresque()
    {
        m_CurrentTween.Pause();
        // Same two-tap flow as LoadWardrobe, for room 1 with clips hp-20 and hp-5.
        if(m_IsSceneLoaded && m_SelectedRoom == 1)
        {
            LoadScene (Scenes.MiniGameTintamarresque); 
        }
        else
        {
            SelectRoom (1);
            AudioController.ReleaseStreams();               
            float time = AudioController.PlaySound (new string[] {"hp-20","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                LoadScene (Scenes.MiniGameTintamarresque);
            });
            m_IsSceneLoaded = true;
        }            
    }

    public void LoadMakeUp()
    {
        m_CurrentTween.Pause();
        // Same two-tap flow, for room 2 with clips hp-27 and hp-5.
        if(m_IsSceneLoaded && m_SelectedRoom == 2)
        {
            LoadScene (Scenes.MiniGameMakeUp); 
        }
        else
        {
            SelectRoom (2); 
            AudioController.ReleaseStreams();    
            float time = AudioController.PlaySound (new string[] {"hp-27","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                LoadScene (Scenes.MiniGameMakeUp);
            });            
            m_IsSceneLoaded = true;
        }            
    }
   
    public void LoadCabinet()
    {
        m_CurrentTween.Pause();
        if(m_IsSceneLoaded && m_SelectedRoom == 3)
        {
            // From Cabinet on, each room clears CabinetFromMenu just before switching, and the
            // first three rooms leave it untouched. It is written in both branches, so it is set
            // whichever path loads the scene.
            BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false);            
            LoadScene (Scenes.Cabinet);
        }
        else
        {
            SelectRoom (3);             
            AudioController.ReleaseStreams();            
            float time = AudioController.PlaySound (new string[] {"hp-42","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                // Set inside the callback rather than when scheduling, so it is written only if
                // this delayed switch actually runs and isn't paused by a later tap.
                BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false);                
                LoadScene (Scenes.Cabinet);
            });
            m_IsSceneLoaded = true;
        }            
    }

    public void LoadHotel ()
    {
        m_CurrentTween.Pause();
        // Room 4 follows Cabinet's flow with the same clips, hp-42 and hp-5, switching to
        // MiniGameMapHotel.
        if(m_IsSceneLoaded && m_SelectedRoom == 4)
        {
            BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false);  
            LoadScene (Scenes.MiniGameMapHotel);
        }
        else
        {
            SelectRoom (4);             
            AudioController.ReleaseStreams();    
            float time = AudioController.PlaySound (new string[] {"hp-42","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false);  
                LoadScene (Scenes.MiniGameMapHotel);
            }); 
            m_IsSceneLoaded = true;
        }            
    } 

    public void LoadWedding ()
    {
        m_CurrentTween.Pause();
        // Room 5, the room that Unlock_Wedding reveals.
        if(m_IsSceneLoaded && m_SelectedRoom == 5)
        {
            BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false); 
            LoadScene (Scenes.MiniGameMapWedding);
        }
        else
        {
            SelectRoom (5);             
            AudioController.ReleaseStreams();
            float time = AudioController.PlaySound (new string[] {"hp-42","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false); 
                LoadScene (Scenes.MiniGameMapWedding);
            }); 
            m_IsSceneLoaded = true;
        }            
    }

    public void LoadGhetto ()
    {
        m_CurrentTween.Pause();
        // Room 6, the room that Unlock_Ghetto reveals.
        if(m_IsSceneLoaded && m_SelectedRoom == 6)
        {
            BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false); 
            LoadScene (Scenes.MiniGameMapGhetto);
        }
        else
        {
            SelectRoom (6);             
            AudioController.ReleaseStreams();
            float time = AudioController.PlaySound (new string[] {"hp-42","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false); 
                LoadScene (Scenes.MiniGameMapGhetto);
            }); 
            m_IsSceneLoaded = true;
        }            
    }

    public void LoadCabinetWardrob ()
    {
        m_CurrentTween.Pause();
        // Room 7 switches to Scenes.MiniGameLombard.
        if(m_IsSceneLoaded && m_SelectedRoom == 7)
        {
            BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false); 
            LoadScene (Scenes.MiniGameLombard);
        }
        else
        {
            SelectRoom (7);             
            AudioController.ReleaseStreams();
            float time = AudioController.PlaySound (new string[] {"hp-42","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false); 
                LoadScene (Scenes.MiniGameLombard);
            }); 
            m_IsSceneLoaded = true;
        }            
    }

    public void LoadCastle ()
    {
        m_CurrentTween.Pause();
        // Room 8, revealed through key index 4.
        if(m_IsSceneLoaded && m_SelectedRoom == 8)
        {
            BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false); 
            LoadScene (Scenes.MiniGameMapCastle);
        }
        else
        {
            SelectRoom (8);             
            AudioController.ReleaseStreams();
            float time = AudioController.PlaySound (new string[] {"hp-42","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false); 
                LoadScene (Scenes.MiniGameMapCastle);
            }); 
            m_IsSceneLoaded = true;
        }            
    }

    public void LoadRandomize ()
    {
        m_CurrentTween.Pause();
        // Room 9 switches to Scenes.MiniGameRoulette.
        if(m_IsSceneLoaded && m_SelectedRoom == 9)
        {
            BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false);
            LoadScene (Scenes.MiniGameRoulette);
        }
        else
        {
            SelectRoom (9);             
            AudioController.ReleaseStreams();
            float time = AudioController.PlaySound (new string[] {"hp-42","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false);                 
                LoadScene (Scenes.MiniGameRoulette);
            }); 
            m_IsSceneLoaded = true;
        }            
    }

    public void LoadObservatory ()
    {
        m_CurrentTween.Pause();
        // Room 10 is the highest room index this class uses, so m_RoomsSelect needs at least 11
        // entries.
        if(m_IsSceneLoaded && m_SelectedRoom == 10)
        {
            BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false);
            LoadScene (Scenes.MiniGameMapObservatory);
        }
        else
        {
            SelectRoom(10);             
            AudioController.ReleaseStreams();
            float time = AudioController.PlaySound (new string[] {"hp-42","hp-5"});
            m_CurrentTween = DOVirtual.DelayedCall (time,()=>{
                BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu,false);
                LoadScene (Scenes.MiniGameMapObservatory);
            }); 
            m_IsSceneLoaded = true;
        }            
    }
}
