using RensaVia.CrossPromotion;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component; it has no behaviour.
/// </summary>
public class HyperCrossGameTMName : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
