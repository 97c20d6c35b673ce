/*
 * A menu whose Quit action closes the application through Application.Quit.
 */
using UnityEngine;

public class ExitMenu : BaseMenu {
    public void Quit()
    {
        Application.Quit();
    }
}
