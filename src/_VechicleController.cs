/*
 * Runs the plane shop. One preview plane at a time is browsed with the previous and next buttons,
 * and FixedUpdate reads that plane's "Plane_Bought_n" flag to show either its price and a buy
 * button or a select button. System_MoneyManagement is asked to refresh and then polled every 0.2
 * seconds until it reports being up to date, both before the screen is built and before each
 * purchase. Buying deducts the price and writes the new amount back. Selecting stores the index as
 * "ChoosedPlane", which the game scene reads to spawn the plane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class _VechicleController : MonoBehaviour
{
    public GameObject[] Planes;
    private GameObject SelectedPlane;
    public int SelectedPlaneID;
    private GameObject ActualPlane;
    public int ActualPlaneID;

    public RawImage SelectedImg;
    public GameObject Select_Button;
    public GameObject Buy_Button;
    public GameObject Previous_Button;
    public GameObject Next_Button;


    [Header("Shoping")]
    public float _Money;
    public GameObject Price_Group;

    public Text Text_Money;
    public Text Text_Price;
    public Text Text_Status;

    /// <summary>
    /// Both arrays are indexed by ActualPlaneID, so each needs an entry for every plane in Planes.
    /// </summary>
    public string[] ShipBought = new string[] { "Plane_Bought_0", "Plane_Bought_1", "Plane_Bought_2" };
    public float[] ShipPrice = new float[] { 0f, 1000f, 10000f };

    // Use this for initialization
    void Start()
    {
        GetComponent<_BlackScreen>().BlackIn(0f);
        GetComponent<_BlackScreen>().SyncIn(1f);

        StartCoroutine(Starting());
    }

    IEnumerator Starting()
    {
        StartCoroutine(LoadPrefs());
        while (!GetComponent<System_MoneyManagement>().isActualized())
        {
            yield return new WaitForSeconds(0.2f);
        }

        Text_Price.text = string.Empty;
        Text_Status.text = string.Empty;
        Buy_Button.SetActive(false);
        Select_Button.SetActive(false);

        // Browsing always starts at plane 0 whatever plane is chosen; Update shows SelectedImg
        // only while the preview is the chosen plane.
        SelectedPlaneID = PlayerPrefs.GetInt("ChoosedPlane", 0);
        ActualPlaneID = 0;
        LoadPlane(ActualPlaneID);

        SelectedImg.enabled = false;

        GetComponent<_BlackScreen>().SyncOut(1f);
        GetComponent<_BlackScreen>().BlackOut(1.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
        if (ActualPlaneID == 0) Previous_Button.SetActive(false);
        else Previous_Button.SetActive(true);

        if (ActualPlaneID == Planes.Length - 1) Next_Button.SetActive(false);
        else Next_Button.SetActive(true);

        _Money = GetComponent<System_MoneyManagement>().Money;
        Text_Money.text = "$$$: " + _Money.ToString();

        if (ActualPlaneID == SelectedPlaneID) SelectedImg.enabled = true;
        else SelectedImg.enabled = false;
    }



    void FixedUpdate()
    {

        if (PlayerPrefs.GetInt(ShipBought[ActualPlaneID], 0) == 1)
        {
            CheckPriceOff();
            Price_Group.SetActive(false);
            Buy_Button.SetActive(false);
            Select_Button.SetActive(true);

            // Focus is set only when nothing is selected, so a button the player has moved to is
            // not overridden.
            if (GameObject.Find("EventSystem").GetComponent<EventSystem>().currentSelectedGameObject == null)
                GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Button_SelectPlane"));
        }
        else
        {
            Price_Group.SetActive(true);
            CheckPrice();
            Buy_Button.SetActive(true);
            Select_Button.SetActive(false);

            if (GameObject.Find("EventSystem").GetComponent<EventSystem>().currentSelectedGameObject == null)
                GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Button_BuyPlane"));
        }
    }

    public void NextPlane()
    {
        if (ActualPlaneID < Planes.Length - 1)
        {
            ActualPlaneID++;
            LoadPlane(ActualPlaneID);
        }

        if(ActualPlaneID == Planes.Length - 1) GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Button_SelectPlane"));
           
    }

    public void PreviousPlane()
    {
        if (ActualPlaneID > 0)
        {
            ActualPlaneID--;
            LoadPlane(ActualPlaneID);
        }

        if(ActualPlaneID == 0) GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Button_MainMenu"));
            
    }

    public void SelectPlane()
    {
        SelectedPlane = ActualPlane;
        SelectedPlaneID = ActualPlaneID;
        PlayerPrefs.SetInt("ChoosedPlane", SelectedPlaneID);
    }


    void CheckPrice()
    {
        Text_Price.text = "Price: " + ShipPrice[ActualPlaneID].ToString() + "$$$";
    }
    void CheckPriceOff()
    {
        Text_Price.text = string.Empty;
    }

    public void Buy_Plane()
    {
        StartCoroutine("BuyPlane");
    }

    public IEnumerator BuyPlane()
    {
        StartCoroutine(LoadPrefs());
        while (!GetComponent<System_MoneyManagement>().isActualized())
        {
            yield return new WaitForSeconds(0.2f);
        }

        // _Money is the copy Update took from the manager; with 1500 and plane 1 at 1000, 500 is
        // written back and the plane's flag is set to 1.
        float _planeprice = ShipPrice[ActualPlaneID];


        if (_Money >= _planeprice)
        {
            _Money -= _planeprice;
            PlayerPrefs.SetInt(ShipBought[ActualPlaneID], 1);

            // Stops every coroutine on this behaviour, including an earlier status message still
            // counting down, before the new message starts.
            StopAllCoroutines();
            GetComponent<System_MoneyManagement>().Update_Money(_Money);
            StartCoroutine(PlaneBought());
        }
        else
        {
            StopAllCoroutines();
            StartCoroutine(NotEnoughMoney());
        }
    }

    IEnumerator LoadPrefs()
    {
        GetComponent<System_MoneyManagement>().Download_Money();
        while (!GetComponent<System_MoneyManagement>().isActualized())
        {
            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator NotEnoughMoney()
    {
        Text_Status.text = "You don't have enough money...";
        Debug.Log("Niewystaczający pieniądze.");
        yield return new WaitForSeconds(2f);
        Text_Status.text = string.Empty;
    }

    IEnumerator PlaneBought()
    {
        Text_Status.text = "!You have just bought new Plane!";
        Debug.Log("Kupiono");
        yield return new WaitForSeconds(2f);
        Text_Status.text = string.Empty;
    }
    IEnumerator BoughtError()
    {
        Text_Status.text = "!ERROR!";
        yield return new WaitForSeconds(2f);
        Text_Status.text = string.Empty;
    }




    void LoadPlane(int id)
    {
        // Swaps the preview for a fresh copy of the prefab placed 1 unit above the origin.
        Destroy(ActualPlane);
        Vector3 _Position = new Vector3(0, 1f, 0);
        ActualPlane = Instantiate(Planes[id], _Position, Quaternion.identity);
    }
}
