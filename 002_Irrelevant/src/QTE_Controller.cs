/*
 * Chains three QTE prompts. A successful PerformAction hides QTE1 and shows QTE2, and
 * PerformAction_QTE2 then hides QTE2 and shows QTE3.
 */
using UnityEngine;

public class QTE_Controller : MonoBehaviour
{

    private float _sTime;
    private QTE qte;
    private QTE qte2;
    public GameObject QTE1;
    public GameObject QTE2;
    public GameObject QTE3;
	// Use this for initialization
	void Start ()
    {
        // QTE1 and QTE2 must each carry a QTE component, or these fields stay null.
        qte = (QTE)QTE1.GetComponent(typeof(QTE));
        qte2 = (QTE)QTE2.GetComponent(typeof(QTE));
	}
	
	// Update is called once per frame
	void Update ()
    {
        _sTime = qte.GetElapsed();
	}

    void PerformAction()
    {
        // Setting IsPress stops the QTE's own timeout. It is cleared again only on success, so an
        // early press leaves the prompt showing. Example: with WaitTime 2, a press at 1.5 s stays
        // here, while one at 2.5 s advances.
        qte.IsPress = true;
        Debug.Log("QTE_ETime : " + qte.ElaspsedTime);
        if (qte.ElaspsedTime >= qte.WaitTime)
        {
            QTE1.SetActiveRecursively(false);
            QTE2.SetActiveRecursively(true);
            qte.IsPress = false;
        }
        else
        {
            Debug.Log("UnPressName : ");
        }
        
    }

    void PerformAction_QTE2()
    {
        qte2.IsPress = true;
        Debug.Log("QTE2_ETime : " + qte2.ElaspsedTime);
        if (qte2.ElaspsedTime >= qte2.WaitTime && qte2.IsPress)
        {
            QTE2.SetActiveRecursively(false);
            QTE3.SetActiveRecursively(true);
            qte2.IsPress = false;
        }
        else
        {
            Debug.Log("UnPressName : ");
        }
        
    }
}
