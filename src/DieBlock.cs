/*
 * An empty marker component: Player dies on colliding with any object that carries it, and
 * DieBlockDestroyer removes such objects.
 */
using UnityEngine;

public class DieBlock : MonoBehaviour
{
}
