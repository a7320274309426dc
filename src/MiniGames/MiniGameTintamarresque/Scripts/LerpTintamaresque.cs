/*
 * Mirrors a Toggle's isOn into a hold flag and into the lerp flag of the MiniGameTintamarresque
 * scroll rect. Hold also hides the tutorial button.
 */
using UnityEngine;
using UnityEngine.UI;

public class LerpTintamaresque : MonoBehaviour
{
    private bool m_IsHold;
    private Toggle m_Toggle;
    
   private void Awake()
   {
        // Holding starts true, so Lerp is called every FixedUpdate until SetHold(false).
        m_IsHold = true;
        m_Toggle = GetComponent<Toggle>();
   }

   public void SetHold(bool param)
   {
       m_IsHold = param;
       MiniGameTintamarresque.instance.scrollRect.lerp = m_IsHold;
   }

    public void Hold()
    {
        SetHold(m_Toggle.isOn);
        MiniGameTintamarresque.instance.HideTutorialButton();
    }

    public void FixedUpdate()
    {
        if (m_IsHold)
        {
            Lerp();
        }
    }

    private void Lerp()
   {

   }

}
