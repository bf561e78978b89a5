/*
 * Declares a two-member reward enum, GEMS as 0 and COINS as 1, inside the RensaVia.NetPromo
 * namespace.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;
using Random = UnityEngine.Random;
using TMPro;
namespace RensaVia.NetPromo
{
    public enum eRewardType { GEMS, COINS }
    
}
