/*
 * Declares parameterless event delegates, a request-result callback and an item type.
 */
using UnityEngine;

public delegate void cong_event();
public delegate void gift_item_event();
public delegate void request_callback(request_result rr);
public enum ItemType
{
    Level,
    Car
}
