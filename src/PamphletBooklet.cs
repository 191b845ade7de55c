using System.Collections.Generic;
using UnityEngine;

public class PamphletBooklet : MonoBehaviour
{
    public List<GameObject> pages = new List<GameObject>();

    //local variable to keep track of what page we are at
    private int currentPage; //int used to keep track of the page user want to go leftwards.

    //local variable to be set by pamphletRack to know if this booklet is to be hidden or destroyed
    public bool isLocal;

    //method to turn leftwards page at the back of the list.
    private void TurnPageLeft()
    {
        pages[currentPage].SetActive(false);
        currentPage--;//decrementing the index by 1 to keep track of which page to show to user. 

        if (currentPage < 0)//if condition to check if the index is out of range.
        {
            currentPage = pages.Count - 1;//Upon declining back to the last page.
        }

        pages[currentPage].SetActive(true);
    }

    // method to turn right page at the front of the list.
    private void TurnPageRight()
    {

        pages[currentPage].SetActive(false);
        currentPage++;//incrementing the index by 1 to keep track of which page to show to user. 

        if (currentPage >= pages.Count)//if condition to check if the index is out of range.
        {
            currentPage = 0;//Next back to the first page when user reach to the last page.
        }

        pages[currentPage].SetActive(true);
    }

    //method to hide pamphlet on video replay
    private void HidePamphlet()
    {
        if (isLocal)
        {
            gameObject.SetActive(false);
        }else
        {
            Utilities.DestroyObject(gameObject);
        }
    }
}
