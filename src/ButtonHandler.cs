/*
 * Toggles pm._sprint from a UI button and tints the button grey while sprinting, white otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHandler : MonoBehaviour
{
    public PlayerMovement pm;
    
    private Button button;
    
    private void Awake()
    {
        button = GetComponent<Button>();
    }

    public void Sprint()
    {
        if (pm._sprint)
        {
            pm._sprint = false;
            
            var colors = button.colors;
            colors.normalColor = new Color(1f, 1f, 1f);
            button.colors = colors;
            
            // Toggling enabled makes the Button reapply its colour transition now, so the new
            // normal colour shows without waiting for a hover or press.
            button.enabled = false;
            button.enabled = true;
        }
        else
        {
            pm._sprint = true;
            
            var colors = button.colors;
            colors.normalColor = new Color(0.5f, 0.5f, 0.5f);
            button.colors = colors;
            
            button.enabled = false;
            button.enabled = true;
        }
    }
}
