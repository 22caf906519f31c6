/*
 * Pages through a how-to-play gallery where SelectedID -1 is an intro page showing Text_Controll
 * and Img_Controll, and each index from 0 up is an entry whose model, name and description come
 * from Objects, Names and Descriptions. NextItem and PreviousItem move the index and build that
 * entry's page. Update hides the button at either end and clears the model and text whenever the
 * intro page is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _HowToPlayController : MonoBehaviour
{
    /// <summary>
    /// Objects, Names and Descriptions are read with the same index, so they must be the same
    /// length; NextItem bounds the index by Names while Update bounds it by Objects.
    /// </summary>
    public GameObject[] Objects;
    public string[] Names;
    public string[] Descriptions;
    public GameObject CreatedObject;
    public GameObject SelectedObject;
    public GameObject Previous_Button;
    public GameObject Next_Button;

    public string SelectedName;
    public string SelectedDescription;

    public int SelectedID;

    public Text t_Name;
    public Text t_Description;
    public RawImage Img_Controll;

    public string Text_Controll;

    // Use this for initialization
    void Start()
    {
        GetComponent<_BlackScreen>().BlackIn(0f);
        GetComponent<_BlackScreen>().BlackOut(1f);

        SelectedID = -1;
        Destroy(CreatedObject);
        t_Name.text = Text_Controll;
        t_Description.text = string.Empty;

        Img_Controll.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (SelectedID == -1) Previous_Button.SetActive(false);
        else Previous_Button.SetActive(true);

        if (SelectedID == Objects.Length - 1) Next_Button.SetActive(false);
        else Next_Button.SetActive(true);

        if (SelectedID == -1)
        {
            Destroy(CreatedObject);
            t_Name.text = Text_Controll;
            t_Description.text = string.Empty;
            Img_Controll.enabled = true;
        }
        else Img_Controll.enabled = false;
    }

    public void NextItem()
    {
        if (SelectedID < Names.Length - 1)
        {
            SelectedID++;
            LoadItems(SelectedID);
        }

        if (SelectedID == Names.Length - 1)
        {
            // At the last entry Update hides the next button, so focus moves to Button_MainMenu.
            GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Button_MainMenu"));
        }
    }


    public void PreviousItem()
    {
        if (SelectedID > -1)
        {
            SelectedID--;
            // Stepping back to -1 loads nothing; Update restores the intro page on its next frame.
            if (SelectedID > -1)
            {
                LoadItems(SelectedID);
            }
        }

        if (SelectedID == -1)
        {
            GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Button_MainMenu"));
        }
    }
    private void LoadItems(int id)
    {
        // The previous model is removed first so only one entry's model exists at a time.
        Destroy(CreatedObject);
        Vector3 _Position = new Vector3(0, 0.25f, 0);
        CreatedObject = Instantiate(Objects[id], _Position, Quaternion.identity);

        SelectedObject = Objects[id];

        SelectedDescription = Descriptions[id];
        SelectedName = Names[id];

        t_Name.text = SelectedName;
        t_Description.text = SelectedDescription;
    }
}
