using UnityEngine;
using System.Xml;
using System;

/// <summary>
/// Callback given the requested name together with the loaded object.
/// </summary>
public delegate void onLoaded(string name, UnityEngine.Object res);
public delegate void onLoadXmlFinish(string xmlfile, XmlDocument doc);
public delegate void oniTweenUpdateDistance(float distance);
public delegate void onResourceGroupLoadFinish();
/// <summary>
/// Progress callback: offset is the current position, total the full amount as a float, current the
/// item in progress.
/// </summary>
public delegate void onResourceGroupLoadUpdate(int offset, float total, string current);
/// <summary>
/// Progress callback of ResourceGroup.InitializeAndLoad: current is the item just loaded, progress the
/// loaded share from 0 to 1.
/// </summary>
public delegate void onResourceGroupLoadProgress(string current, float progress);
