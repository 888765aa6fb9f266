// Stand-in for the Unity compiler's setup: the scripts' Vector3 is Unity's even where a file also imports System.Numerics.
global using Vector3 = UnityEngine.Vector3;
