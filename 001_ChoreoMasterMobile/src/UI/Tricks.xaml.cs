/*
 * Holds a static list of German user tips on editor features: ways to select dancers, the rotate,
 * stretch, facing and lock modes, linking music to scenes, dancer names, icons and colors, floor
 * size, swapping and lining up dancers, the path lines and step boxes, grid resolution, floor
 * orientation, renaming scenes, printing through PDF export and collapsing toolbars.
 */
using System.Collections.Generic;

namespace ChoreoMasterMobile.UI
{
	public class TricksWindow
	{
		/// <summary>
		/// Sets nothing, since the tips live in a static field that needs no instance.
		/// </summary>
		public TricksWindow()
		{}

		/// <summary>
		/// A public mutable static list shared by every reader. The first twenty entries cover the
		/// choreography editor, including holding Ctrl to use Up and Down inside the step text
		/// boxes. The last six, after the blank line, cover music playback: A and B buttons to
		/// repeat a passage, the repeat button cycling between off, jump back and repeat, the
		/// pre-roll slider, speed and volume sliders, Space to start and pause, and the left arrow
		/// jumping to the start or to point A.
		/// </summary>
		public static List<string> Tricks = new List<string>()
		{
			"Ein Rechtsklick auf die Fläche zeigt alle Möglichkeiten, Tänzer auszuwählen",
			"Der Modus „Drehen“ (statt Bewegen) kann sowohl zum Drehen als auch zum gleichförmigen Ändern der Größe von Bilden benutzt werden.",
			"Mit dem Modus „Ausdehnung“ kann die Größe des Bildes und das Seitenverhältnis geändert werden.",
			"Um die Ausrichtung der Tänzer zu ändern gibt es den Modus „Blickrichtung“ (statt Bewegen).",
			"Mit dem Modus „Sperren“ (statt Bewegen) kann versehentliches Verschieben verhindert werden.",
			"Wenn Sie die Musik „verbinden“, springt die Musik automatisch bei Bilderwechseln und die Bilder beim Spulen der Musik.",
			"Die Box zur Auswahl der Rollen lässt Tänzer ohne Partner auswählen, ändert aber nicht die bisherige Auswahl.",
			"Die Namen, Icons oder Abkürzungen der Tänzer lassen sich unter „Choreographie“ → „Eigenschaften“ ändern.",
			"Unterschiedliche Farben lassen sich sowohl den Rollen als auch einzelnen Tänzern zuweisen.",
			"Die Flächengröße lässt sich unter „Choreographie“ → „Eigenschaften“ ändern.",
			"Mit dem „Tauschen“-Button tauschen zwei Tänzer oder zwei Paare ihre Position vom aktuellen Bild bis zum Ende.",
			"Der „Reihe stellen“-Button verteilt alle ausgewählten Tänzer gleichmäßig zwischen den äußersten beiden.",
			"Die blaue Linie zeigt den Weg in das aktuelle Bild, die blaue Textbox enthält die Schritte. In Grün das gleiche zum nächsten Bild.",
			"In der Toolbar können Sie auswählen, ob der Weg in das aktuelle Bild und / oder der weitere angezeigt wird.",
			"Die Auflösung des Rasters, auf dem sich Tänzer ausrichten, lässt sich in der Toolbar ändern.",
			"Die Orientierung der Fläche lässt sich mit dem „Front vorne / hinten“-Button ändern.",
			"Per Doppelklick in der Szenenliste lässt sich der Name einer Szene ändern.",
			"Um eine Choreographie zu drucken, diese einfach als PDF exportieren und im Programm ihrer Wahl öffnen.",
			"Um die Tasten Hoch / Runter auch in den Textboxen für die Schritte zu nutzen, gleichzeitig Strg drücken.",
			"Die obere und untere Toolbar lassen sich mit dem kleinen Pfeil auf- und zuklappen",

			"Mit den Buttons „A“ und „B“ (oder den entsprechenden Tasten) lässt sich eine Passage bequem wiederholen.",
			"Mit dem „Repeat“-Button (oder [R]) wechselt sich der Wiederholmodus zwischen aus, zurückspringen und wiederholen.",
			"Der „Vorspielzeit“-Slider unter links legt eine Zeit fest, die beim Abspielen vorgespult wird, um sich vorzubereiten.",
			"Die Geschwindigkeit und Lautstärke der Musik lässt sich mit den beiden Slidern unten rechts ändern.",
			"Mit [Leertaste] lässt sich die Musik starten und pausieren",
			"Mit [←] springt die Musik zum Anfang (oder zu Punkt A, wenn Repeat an ist)."
		};
	}
}
