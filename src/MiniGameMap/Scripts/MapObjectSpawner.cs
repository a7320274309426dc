/*
 * A spawn point that registers with MiniGameMap while it is on screen and unregisters when it
 * leaves. It counts as on screen if it is inside the screen edges at Start, or once it enters a
 * MapBorders trigger. It spawns at most one target per registration: SpawnCharacter clears
 * m_IsActive, and only a new AddSpawner sets it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static MiniGameMap;

public class MapObjectSpawner : MonoBehaviour {

    [SerializeField]
    MapPhotoTarget[] m_SpawnObjects;

    bool m_IsActive;

    public bool isActive
    {
        get
        {
            return m_IsActive;
        }
    }

    bool m_IsInited;

    Collider2D m_TempCollider;

    [SerializeField]
    bool m_Spawn;

    private void Start()
    {
        if(PNGetScreen.left < transform.position.x)
        {
            if(PNGetScreen.right > transform.position.x)
            {
                AddSpawner();
            }
        }
    }

    /// <summary>
    /// Clearing the flag lets a re-enabled spawner register again. The instance's entry in
    /// activeSpawners is not removed here.
    /// </summary>
    private void OnDisable()
    {
        m_IsInited = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(!m_IsInited)
        {
            // In the Castle map, any collider entering before registration is remembered, not just
            // borders. An exit from that same collider is then ignored until ResetCollider clears
            // it.
            if(MiniGameMap.instance.mapType == MapType.Castle)
            {
                m_TempCollider = other;
            }

            if(other.CompareTag("MapBorders"))
            {
                AddSpawner();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(MiniGameMap.instance.mapType == MapType.Castle && m_TempCollider == other)
        {
            return;
        }

        if(other.CompareTag("MapBorders"))
        {
            RemoveSpawner();
        }
    }

    void AddSpawner()
    {
        // The m_IsInited guard keeps Start and trigger entry from registering the same spawner
        // twice.
        if (!m_IsInited)
        {
            MiniGameMap.instance.AddSpawner(this, m_Spawn);
            m_IsActive = true;
            m_IsInited = true;
        }
    }

    void RemoveSpawner()
    {
        if (m_IsInited)
        {
            MiniGameMap.instance.activeSpawners.Remove(this);
            m_IsInited = false;
            m_IsActive = false;
        }
    }

    public void SpawnCharacter()
    {
        if (m_IsActive)
        {
            MapPhotoTarget spawnObject = m_SpawnObjects[Random.Range(0, m_SpawnObjects.Length)];
            spawnObject.Init();

            // A negative map direction places the target at its right-side anchor; zero or
            // positive places it at the left.
            if (MiniGameMap.instance.m_Direction < 0)
            {
                spawnObject.ToRight();
            }
            else
            {
                spawnObject.ToLeft();
            }

            m_IsActive = false;
        }
    }

    public void ResetCollider()
    {
        m_TempCollider = null;
    }
}
