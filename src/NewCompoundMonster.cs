/*
 * Holds a reference to the yUnitIcon of a new unit.
 */
using UnityEngine;

public class NewCompoundMonster : MonoBehaviour
{
    public yUnitIcon NewUnit;
}
