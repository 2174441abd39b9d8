/*
 * Keeps a marker for each registered transform. AddMarker clones one of three prefabs chosen by
 * MarkerType, parents it to the target and records the pair. Update then repositions every marker
 * whose target still exists. A marker sits on its target while the target is nearer than
 * viewEdgeDist to centerObject; otherwise it is pinned at that distance along the direction to the
 * target. Entries stay in the list once added.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickUpMarker : MonoBehaviour
{

    public GameObject _pickUpMarker;
    public GameObject _thugCarMarker;
    public GameObject _officePatrolMarker;

    public Transform centerObject;

    GameObject _markerClone = null;

    public float viewEdgeDist = 46.0f;
    List<MarkerList> _pickObj;

    void Awake()
    {
        _pickObj = new List<MarkerList>();

    }

    void Update()
    {

        if (_pickObj.Count > 0)
        {
            for (int i = 0; i < _pickObj.Count; i++)
            {
                // A destroyed target tests false in Unity, so its entry is skipped.
                if (_pickObj[i].Pick)
                {
                    SetMarkerPosition(i);
                }
            }
        }

    }

    public void AddMarker(Transform pickUpObject, MarkerType type)
    {

        MarkerList list = new MarkerList();

        if (type == MarkerType.PICK_UP)
        {
            _markerClone = (GameObject)Instantiate(_pickUpMarker, pickUpObject.position, Quaternion.identity);
        }
        else if (type == MarkerType.THUG_CAR)
        {
            _markerClone = (GameObject)Instantiate(_thugCarMarker, pickUpObject.position, Quaternion.identity);
        }
        else if(type ==MarkerType.OFFICE_PATROL)
        {
            _markerClone = (GameObject)Instantiate(_officePatrolMarker, pickUpObject.position, Quaternion.identity);
        }

        Quaternion LookVector = Quaternion.LookRotation(Vector3.forward, Vector3.up);
        _markerClone.transform.rotation = LookVector;
        _markerClone.transform.parent = pickUpObject;
        list.Pick = pickUpObject;
        list.markClone = _markerClone;
        _pickObj.Add(list);
    }



    void SetMarkerPosition(int index)
    {

        Transform pickUpObjVector = _pickObj[index].Pick;

        Vector3 posofclonetoedge;
        Vector3 markerPos = Vector3.zero;
        Vector3 centerPos = centerObject.position;
        Vector3 directionToObject = pickUpObjVector.position - centerPos;
        directionToObject.Normalize();

        float relativePos = Vector3.Distance(centerPos, pickUpObjVector.position);

        if (relativePos >= viewEdgeDist)
        {
            // With centerObject at the origin, a target at (100, 0, 0) and viewEdgeDist 46, the
            // marker goes to (46, 0, 0). A target at (30, 0, 0) keeps the marker on the target.
            posofclonetoedge = centerObject.position + directionToObject * viewEdgeDist;


            markerPos = posofclonetoedge;
            _pickObj[index].markClone.transform.position = markerPos;

        }
        else
        {
            markerPos = new Vector3(0, 0, 0);
            _pickObj[index].markClone.transform.localPosition = markerPos;
        }


    }

}
