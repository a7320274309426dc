/*
 * Every m_Cooldown seconds, activates one randomly chosen target from m_SpawnObjects. The object
 * named SateliteSpawner also spawns one a second after Start.
 */
using UnityEngine;

public class MapObjectDelaySpawner : MonoBehaviour
{
    [SerializeField]
    MapPhotoTarget[] m_SpawnObjects;
    [SerializeField]
    float m_Cooldown;
    float m_CooldownTime;

    void Start()
    {
        m_CooldownTime = Time.time;

        if(name == "SateliteSpawner")
        {
            Invoke("SpawnCharacter", 1);
        }
    }

    void Update()
    {
        if(m_CooldownTime + m_Cooldown <= Time.time)
        {
            SpawnCharacter();
        }
    }

    public void SpawnCharacter()
    {
        // The integer Random.Range excludes Length, so every index can be picked. Each spawn,
        // including the invoked one, resets the cooldown clock.
        m_SpawnObjects[Random.Range(0, m_SpawnObjects.Length)].Init();
        m_CooldownTime = Time.time;
    }
}
