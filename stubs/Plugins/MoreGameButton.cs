// Stand-in for the plugin SDK's "more games" button: nothing of it is called.
// Own plain code written from the game's calls.
using UnityEngine;

public class MoreGameButton : MonoBehaviour
{
}
