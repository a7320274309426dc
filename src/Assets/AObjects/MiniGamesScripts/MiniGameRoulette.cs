/*
 * Spins a roulette wheel by taps and loads one of eight mini-game scenes based on where it stops.
 * The first Click makes Update accelerate the wheel. A Click more than two seconds later copies
 * highSpeed into lowSpeed, so Update decelerates the wheel instead. When lowSpeed falls to 20 or
 * below, EndRotation reads the z angle and sets isPause to halt Update and Click. It then tweens
 * the wheel to a sector angle and loads the matching m_Scenes entry.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using FenveFen;

public class MiniGameRoulette : MiniGame
{
    public static MiniGameRoulette instance;

    [SerializeField]
    private GameObject m_RouletteGameObject;

    public bool isFirstTap;
    public bool isSecondTap;

    /// <summary>
    /// Rotation rate in degrees per second while accelerating; RotateFaster raises it by 5 every
    /// seventh frame toward maxHighSpeed.
    /// </summary>
    [SerializeField]
    public int highSpeed;
    [SerializeField]
    private int maxHighSpeed;

    /// <summary>
    /// Rotation rate while decelerating; Click seeds it from highSpeed and RotateSlow lowers it by
    /// 5 every seventh frame.
    /// </summary>
    [SerializeField]
    public int lowSpeed;

    /// <summary>
    /// Once true, Update and Click do nothing; EndRotation and LoadLevel set it so the wheel holds
    /// still while the scene changes.
    /// </summary>
    public bool isPause;

    private float timerForSecondTap;
    /// <summary>
    /// Time.time of the first tap, which Click uses to require more than two seconds before a
    /// second tap counts.
    /// </summary>
    public float time;

    private bool isEndFase;

    /// <summary>
    /// Frame counter shared by RotateFaster and RotateSlow; a speed step happens only when it
    /// passes 5, then it resets to 0.
    /// </summary>
    private int count;

    /// <summary>
    /// Order matters, because EndRotation and LoadLevel pick an entry by index from the wheel's
    /// angle sector.
    /// </summary>
    private FenveFen.Scenes[] m_Scenes = { FenveFen.Scenes.MiniGameMapHotel,
                                                FenveFen.Scenes.MiniGameMapWedding,
                                                FenveFen.Scenes.MiniGameMapCastle,
                                                FenveFen.Scenes.MiniGameTintamarresque,
                                                FenveFen.Scenes.MiniGameWardrobe,
                                                FenveFen.Scenes.MiniGameMapGhetto,
                                                FenveFen.Scenes.MiniGameMakeUp,
                                                FenveFen.Scenes.MiniGameLombard };

	/// <summary>
	/// Активация объекта
	/// </summary>
    void Awake()
    {
        instance = this;
        // Resetting the tap and phase flags makes a reloaded scene start a fresh spin.
        isFirstTap = false;
        isSecondTap = false;
        isPause = false;
        isEndFase = false;

        if (m_MoneyText != null)
        {
            m_MoneyText.text = Player.instance.coins.ToString();
        }

        // Rotation is scaled by Time.deltaTime, so a time scale of 0 would keep the wheel still;
        // this restores normal speed.
        Time.timeScale = 1f;
	}

    /// <summary>
    /// Нажатие на кнопку
    /// </summary>
    public void Click()
    {
        if (isPause == false)
        {
            if (isFirstTap == false)
            {
                isFirstTap = true;
                time = Time.time;
            }
            else if (isFirstTap == true && isSecondTap == false && Time.time - time > 2)
            {
                // The slowdown starts from the speed the wheel has actually reached, not from the
                // inspector value of lowSpeed. A tap within two seconds of the first falls through
                // and is ignored.
                isSecondTap = true;
                lowSpeed = highSpeed;
            }
        }
    }

    /// <summary>
    /// Обновление
    /// </summary>
    void Update()
    {
        if (isPause == false)
            if (isFirstTap == true)
            {
                if (isSecondTap == true)
                {
                    if (isEndFase == false)
                    {
                        // Example: if lowSpeed is 300 at the second tap, it takes 56 steps of 5,
                        // about 392 frames at one step per seven frames, to reach 20, and then
                        // EndRotation runs.
                        if (lowSpeed > 20)
                        {
                            RotateSlow();
                        }
                        else
                        {
                            EndRotation();
                        }
                    }
                }
                else
                {
                    RotateFaster();
                }
            }
    }


    /// <summary>
    /// Обработка окончания остановки
    /// </summary>
    private void EndRotation()
    {
        isEndFase = true;
        float angle = m_RouletteGameObject.transform.rotation.eulerAngles.z;
        isPause = true;
        Player.instance.isRandomLevel = true;

        // Each 45-degree sector snaps to a fixed angle over 2 seconds. Angles above 315 go to 0
        // and m_Scenes[0], and every other sector goes to its upper edge. For example, 100 degrees
        // falls in 90–135, rotates to 135 and loads m_Scenes[3].
        if (angle > 315 && angle <= 360)
        {
            // DOTween rotates the wheel to the absolute angle, and OnComplete delays the scene
            // switch until the snap finishes.
            m_RouletteGameObject.transform.DORotate(new Vector3(0, 0, 0), 2).OnComplete(() =>
            {
                SceneLoader.Instance.SwitchToScene(m_Scenes[0], SceneLoader.TransitionMethod.Default);
            });
        }
        else if (angle >= 0 && angle <= 45)
        {
            m_RouletteGameObject.transform.DORotate(new Vector3(0, 0, 45), 2).OnComplete(() =>
            {
                SceneLoader.Instance.SwitchToScene(m_Scenes[1], SceneLoader.TransitionMethod.Default);
            });
        }
        else if (angle > 45 && angle <= 90)
        {
            m_RouletteGameObject.transform.DORotate(new Vector3(0, 0, 90), 2).OnComplete(() =>
            {
                SceneLoader.Instance.SwitchToScene(m_Scenes[2], SceneLoader.TransitionMethod.Default);
            });
        }
        else if (angle > 90 && angle <= 135)
        {
            m_RouletteGameObject.transform.DORotate(new Vector3(0, 0, 135), 2).OnComplete(() =>
            {
                SceneLoader.Instance.SwitchToScene(m_Scenes[3], SceneLoader.TransitionMethod.Default);
            });
        }
        else if (angle > 135 && angle <= 180)
        {
            m_RouletteGameObject.transform.DORotate(new Vector3(0, 0, 180), 2).OnComplete(() =>
            {
                SceneLoader.Instance.SwitchToScene(m_Scenes[4], SceneLoader.TransitionMethod.Default);
            });
        }
        else if (angle > 180 && angle <= 225)
        {
            m_RouletteGameObject.transform.DORotate(new Vector3(0, 0, 225), 2).OnComplete(() =>
            {
                SceneLoader.Instance.SwitchToScene(m_Scenes[5], SceneLoader.TransitionMethod.Default);
            });
        }
        else if (angle > 225 && angle <= 270)
        {
            m_RouletteGameObject.transform.DORotate(new Vector3(0, 0, 270), 2).OnComplete(() =>
            {
                SceneLoader.Instance.SwitchToScene(m_Scenes[6], SceneLoader.TransitionMethod.Default);
            });
        }
        else if (angle > 270 && angle <= 315)
        {
            m_RouletteGameObject.transform.DORotate(new Vector3(0, 0, 315), 2).OnComplete(() =>
            {
                SceneLoader.Instance.SwitchToScene(m_Scenes[7], SceneLoader.TransitionMethod.Default);
            });
        }
    }


    /// <summary>
    /// Загрузка в заданный уровень
    /// </summary>
    public void LoadLevel()
    {
        // Picks a scene straight from the current angle, with uneven sectors and no snap
        // animation. Branches are tested in order and the first match wins. For example, 200
        // degrees passes the 180–225 test and loads m_Scenes[4], so the 198.4–235.9 test only
        // receives angles from 225 up to 235.9.
        float angle = m_RouletteGameObject.transform.rotation.eulerAngles.z;
        isPause = true;
        Player.instance.isRandomLevel = true;
        if (angle >= 235.9f && angle < 273.5f)
        {
            SceneLoader.Instance.SwitchToScene(m_Scenes[0], SceneLoader.TransitionMethod.Default);
        }
        else if (angle >= 65.3f && angle <= 180)
        {
            SceneLoader.Instance.SwitchToScene(m_Scenes[1], SceneLoader.TransitionMethod.Default);
        }
        else if ((angle >= 0 && angle < 27.14f) || (angle >= 349.17f && angle <= 360))
        {
            SceneLoader.Instance.SwitchToScene(m_Scenes[2], SceneLoader.TransitionMethod.Default);
        }
        else if (angle >= 312 && angle < 349.17f)
        {
            SceneLoader.Instance.SwitchToScene(m_Scenes[3], SceneLoader.TransitionMethod.Default);
        }
        else if (angle > 180 && angle < 225)
        {
            SceneLoader.Instance.SwitchToScene(m_Scenes[4], SceneLoader.TransitionMethod.Default);
        }
        else if (angle >= 273.5f && angle < 312)
        {
            SceneLoader.Instance.SwitchToScene(m_Scenes[5], SceneLoader.TransitionMethod.Default);
        }
        else if (angle > 198.4 && angle < 235.9f)
        {
            SceneLoader.Instance.SwitchToScene(m_Scenes[6], SceneLoader.TransitionMethod.Default);
        }
        else if (angle >= 27.14f && angle < 65.3f)
        {
            SceneLoader.Instance.SwitchToScene(m_Scenes[7], SceneLoader.TransitionMethod.Default);
        }
    }

    /// <summary>
    /// Вращение рулетки быстро
    /// </summary>
    public void RotateFaster()
    {
        // count runs from 0 to 6, so the speed steps once every seventh call. Below the cap,
        // highSpeed gains 5 and can pass maxHighSpeed by less than 5 until the next step clamps
        // it. For example, with a cap of 302, the speed goes from 300 to 305 and then to 302.
        if (count > 5)
        {
            if (highSpeed < maxHighSpeed)
            {
                highSpeed += 5;
            }
            else
            {
                highSpeed = maxHighSpeed;
            }
            count = 0;
        }
        else
        { count++; }

        // Multiplying by Time.deltaTime turns the speed into degrees per second, independent of
        // frame rate.
        m_RouletteGameObject.transform.Rotate(new Vector3(0, 0, highSpeed) * Time.deltaTime);
    }


    /// <summary>
    /// Вращение рулетки медленно
    /// </summary>
    public void RotateSlow()
    {
        // Uses the same seven-call pacing as RotateFaster and reuses count. lowSpeed is floored at
        // 0, though Update stops calling this once lowSpeed is 20 or less.
        if (count > 5)
        {
            if (lowSpeed > 0)
            {
                lowSpeed -= 5;
            }
            else
            {
                lowSpeed = 0;
            }
            count = 0;
        }
        else
        { count++; }

        m_RouletteGameObject.transform.Rotate(new Vector3(0, 0, lowSpeed) * Time.deltaTime);
    }

    /// <summary>
    /// Загрузка левела отеля
    /// </summary>
    private void LoadHotelScene()
    {
        // Each of these private loaders switches to one fixed m_Scenes entry without setting
        // isPause or Player.instance.isRandomLevel, unlike EndRotation and LoadLevel.
        FenveFen.SceneLoader.Instance.SwitchToScene(m_Scenes[0], FenveFen.SceneLoader.TransitionMethod.Default);
    }

    /// <summary>
    /// Загрузка левела церкви
    /// </summary>
    private void LoadWeddingScene()
    {
        FenveFen.SceneLoader.Instance.SwitchToScene(m_Scenes[1], FenveFen.SceneLoader.TransitionMethod.Default);
    }

    /// <summary>
    /// Загрузка левела замка
    /// </summary>
    private void LoadCastleScene()
    {
        FenveFen.SceneLoader.Instance.SwitchToScene(m_Scenes[2], FenveFen.SceneLoader.TransitionMethod.Default);
    }

    /// <summary>
    /// Загрузка левела типографии
    /// </summary>
    private void LoadTintamarresqueScene()
    {
        FenveFen.SceneLoader.Instance.SwitchToScene(m_Scenes[3], FenveFen.SceneLoader.TransitionMethod.Default);
    }

    /// <summary>
    /// Загрузка левела гардероба
    /// </summary>
    private void LoadWardrobeScene()
    {
        FenveFen.SceneLoader.Instance.SwitchToScene(m_Scenes[4], FenveFen.SceneLoader.TransitionMethod.Default);
    }

    /// <summary>
    /// Загрузка левела гетто
    /// </summary>
    private void LoadGhettoScene()
    {
        FenveFen.SceneLoader.Instance.SwitchToScene(m_Scenes[5], FenveFen.SceneLoader.TransitionMethod.Default);
    }

    /// <summary>
    /// Загрузка левела квартиры
    /// </summary>
    private void LoadMakeUpScene()
    {
        FenveFen.SceneLoader.Instance.SwitchToScene(m_Scenes[6], FenveFen.SceneLoader.TransitionMethod.Default);
    }

    /// <summary>
    /// Загрузка левела ломбарда
    /// </summary>
    private void LoadLombardScene()
    {
        FenveFen.SceneLoader.Instance.SwitchToScene(m_Scenes[7], FenveFen.SceneLoader.TransitionMethod.Default);
    }
}
