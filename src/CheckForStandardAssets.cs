/*
 * Component that also runs in edit mode; its Awake and Update do nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CheckForStandardAssets : MonoBehaviour
{

    void Awake()
    {
    }


    void Update()
    {

    }

}
