using System;
using System.Globalization;
using System.Linq;
using Assets.Code;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: loads the game's scene, then runs a frame of 0.02 s for each line of
/// standard input. A line's words are the buttons held in that frame, and Name=value sets an axis.
/// </summary>
public static class Program
{
    public static void Main()
    {
        SceneManager.scenes[0] = Level.Build;
        SceneManager.LoadScene(0);
        string line;
        for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
        {
            Input.held.Clear();
            Input.axes.Clear();
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] axis = word.Split('=');
                if (axis.Length == 2)
                {
                    Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
                }
                else
                {
                    Input.held.Add(word);
                }
            }
            Engine.Frame(0.02f);
            Console.WriteLine($"{frame} health {Level.healthBar.value} energy {Level.energyBar.value} player {Level.player.transform.position} {PlayerStats.weaponType} camera {Level.cameraObject.transform.position} {string.Join(" ", Level.enemies.Select(Describe))}");
        }
    }

    static string Describe(GameObject enemy) => enemy
        ? $"{enemy.name} {enemy.GetComponent<Health>().currentHealth} scanned={enemy.GetComponent<VisionManager>().hasBeenScanned} shown={enemy.GetComponent<MeshRenderer>().enabled}"
        : "gone";
}
