/*
 * Shows and hides six line objects of a cross: indices 0 to 2 form the horizontal group and 3 to 5
 * the vertical group, so line must hold at least six entries.
 */
using UnityEngine;

public class BombCrossView : MonoBehaviour
{
    public GameObject[] line;

    public void RemoveHorizontal()
    {
        for (int i = 0; i<3; i++)
        {
            line[i].SetActive(false);
        }
    }
	
    public void RemoveVertical()
    {
        for (int i = 3; i<6; i++)
        {
            line[i].SetActive(false);
        }		
    }
    public void RemoveHorizontalTop()
    {
        line[0].SetActive(false);
    }
	
    public void RemoveHorizontalBottom()
    {
        line[2].SetActive(false);
    }
	
    public void RemoveVerticalLeft()
    {
        line[3].SetActive(false);
    }
	
    public void RemoveVerticalRight()
    {
        line[5].SetActive(false);
    }
	
    /// <summary>
    /// Hides all six lines first, so at most one stays visible: pos 4 leaves only line[4] active,
    /// and a pos outside 0 to 5 leaves every line hidden.
    /// </summary>
    public void ShowOneLine(int pos)
    {
        RemoveHorizontal();
        RemoveVertical();
        if (pos >= 0 && pos < 6)
        {
            line[pos].SetActive(true);
        }
    }
	
    public void ShowAll()
    {
        for (int i = 0; i<6; i++)
        {
            line[i].SetActive(true);
        }
    }
}
