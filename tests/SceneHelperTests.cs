/*
 * Checks three scene helpers: a LevelReset click rebuilds the Game scene, each MenuSceneLoader
 * makes one menu however often it is enabled, and LoadURL passes the address on to be opened.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneHelperTests : EngineTest
{
    [Fact]
    public void LevelResetClickReloadsTheFirstScene()
    {
        Load("Game");
        GameObject table = SceneKit.Objects["Table"];
        SceneKit.Objects["GameCanvas"].AddComponent<LevelReset>();
        SceneKit.Click("GameCanvas");
        Engine.Step();
        // The old table is destroyed and a new one is found by name, so the scene is built anew
        // while Game stays the active scene.
        Assert.True(table == null);
        Assert.True(SceneKit.Objects["Table"] != null);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EachMenuSceneLoaderSpawnsItsMenuOnce()
    {
        var menu = new GameObject("MenuUI") { tag = "Menu" };
        for (int i = 0; i < 2; i++)
        {
            var loader = new GameObject("Loader");
            loader.SetActive(false);
            SceneKit.Add<MenuSceneLoader>(loader, ("menuUI", menu));
            loader.SetActive(true);
            loader.SetActive(false);
            loader.SetActive(true);
        }
        // Three tagged menus are the original plus one copy per loader, though each loader was
        // enabled twice.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Menu").Length);
    }

    [Fact]
    public void LoadUrlHandsTheAddressToTheBrowser()
    {
        Load("Menu");
        string printed = Printed(() => SceneKit.Get<SceneAndURLLoader>("SceneLoader").LoadURL("https://example.org/help"));
        // The engine prints opened addresses to the console, which Printed captures.
        Assert.Contains("Open URL: https://example.org/help", printed);
    }
}
