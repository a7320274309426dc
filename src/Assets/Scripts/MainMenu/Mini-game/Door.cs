using UnityEngine;
using FenveFen;

/// <summary>
/// Класс для реализауии клика по комнате и перехода в неё
/// </summary>
public class Door : MonoBehaviour
{
     // Целевая сцена
    [SerializeField]
    private Scenes m_TargetScene;

    /// <summary>
    /// Метод, который выполняется при тапе по комнате в меню студии
    /// </summary>
    private void OnMouseDown()
    {
        // Загружаем целевую сцену
        SceneLoader.Instance.SwitchToScene(m_TargetScene);
    }
}
