/*
 * Binds the native Init and Return functions and keeps the latest instance in a static field. Init
 * is called once on Start. JavascriptResponse pairs a value with a ready flag.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

public class Javascript : MonoBehaviour {
  static Javascript _instance;

  [DllImport("__Internal", EntryPoint = "Init")]
  static extern void Init();

  [DllImport("__Internal", EntryPoint = "Return")]
  public static extern void Return(string head, object value);

  void Awake() {
    _instance = this;
  }

  void Start() {
    Init();
  }
}

public class JavascriptResponse<T> {
  public T value;
  public bool ready;
}
