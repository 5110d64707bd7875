/*
 * Runs the Core library end to end: it creates a new choreography, shifts every position in the
 * second scene by (0, 2), saves it to a temporary file, reloads it and prints dancer, scene and
 * way statistics.
 */
using System;
using System.IO;
using System.Linq;
using ChoreoMasterMobile.Core.Controller;
using ChoreoMasterMobile.Core.Model;

namespace CoreExample
{
    /// <summary>
    /// Creates a choreography, moves everyone in the second scene two metres to the front, saves,
    /// loads and prints how far the dancers walk.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var choreo = Choreography.New();

            var secondScene = choreo.SceneList.Scenes.ElementAt(1);
            // Apply returns the shifted positions, which take effect only once they are written
            // back into the scene by key.
            var moved = new TranslationTransformation(new Coords(0, 2), TransformationTarget.Coords).Apply(secondScene.Positions);
            foreach (var position in moved)
            {
                secondScene.Positions[position.Key] = position.Value;
            }

            var path = Path.Combine(Path.GetTempPath(), "example.choreo");
            choreo.Save(path);
            var loaded = Choreography.LoadFromFile(path);

            // False ignores scene timestamps; the statistics cover every loaded dancer.
            var statistics = new StatisticGenerator(loaded, false, loaded.Dancers.Keys);
            Console.WriteLine($"{loaded.Dancers.Count} dancers, {loaded.SceneList.SceneCount} scenes, saved to {path}");
            Console.WriteLine($"Average way per dancer: {statistics.AverageTotalLength:0.00} m");
            Console.WriteLine($"Way of {loaded.Dancers[(DancerId)0].Name}: {statistics.DancerStatistics[(DancerId)0].TotalLength:0.00} m");
        }
    }
}
