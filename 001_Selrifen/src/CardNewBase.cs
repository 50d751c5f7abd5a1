/*
 * A CardBase subclass whose only member is an empty Unity Start method.
 */
using UnityEngine;


public class CardNewBase : CardBase
{
    void Start()
    {
    }
}
