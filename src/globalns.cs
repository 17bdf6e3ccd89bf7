/*
 * Declares a global string-callback delegate and a four-value direction enum.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
public delegate void CallBack(string s);
public enum direction { up,down,left,right}
