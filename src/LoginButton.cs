/*
 * Declares no members, so attaching it adds no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class LoginButton : MonoBehaviour
{
}
