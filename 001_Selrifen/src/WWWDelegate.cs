using UnityEngine;

public delegate void WWWDelegate(WWW www);
