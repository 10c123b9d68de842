using UnityEngine;
using UnityEngine.UI;

public class PatreonButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Attaches as the OnClick method in the button
    public void ButtonClicked()
    {
        Application.OpenURL("https://www.patreon.com/examplestudio");
    }
}
