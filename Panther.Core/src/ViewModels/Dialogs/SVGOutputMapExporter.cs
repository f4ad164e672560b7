/*
 * Turns a set of map rectangles into an SVG document sized to the output resolution. Export adds a
 * comment naming the application and version, then the root svg element, then one group per map in
 * enumeration order. Each group is moved to the map's position and holds a filled, outlined
 * rectangle and a nested svg of the same size. That nested svg carries two labels: the size in the
 * centre and the number and alias at top-left.
 */
using Panther.Core.Model;
using Panther.Core.Resources;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Schema;


namespace Panther.Core.ViewModels.Dialogs
{
    public class SVGOutputMapExporter
    {
        /// <summary>
        /// Enumerated during Export; the dialog passes a deferred LINQ query, so the maps are read
        /// as they stand when Export runs.
        /// </summary>
        public IEnumerable<MapInfo> Maps { get; }

        public Resolution Resolution { get; set; }
        public Version ApplicationVersion { get; set; }

        public SVGOutputMapExporter(IEnumerable<MapInfo> maps, Resolution resolution, Version applicationVersion)
        {
            this.Maps = maps;
            this.Resolution = resolution;
            this.ApplicationVersion = applicationVersion;
        }

        /// <summary>
        /// Every element is created in the SVG namespace, while attributes stay unqualified.
        /// </summary>
        readonly XNamespace ns = "http://www.w3.org/2000/svg";

        public XDocument Export()
        {
            XDocument xDoc = new XDocument();
            xDoc.Add(new XComment($"Created with {LocalStrings.ApplicationName} v{ApplicationVersion}"));

            var xSvg = BuildRootSVG(xDoc);

            BuildMaps(xSvg);

            return xDoc;
        }

        private XElement BuildRootSVG(XDocument xDoc)
        {
            var xSvg = new XElement(ns + "svg");
            xDoc.Add(xSvg);
            xSvg.Add(new XAttribute("version", "1.1"));
            // The canvas uses the active pixel counts, so map coordinates and sizes are in output
            // pixels.
            xSvg.Add(new XAttribute("width", Resolution.HActive));
            xSvg.Add(new XAttribute("height", Resolution.VActive));
            xSvg.Add(new XAttribute("font-family", "Arial, Helvetica, sans-serif"));

            return xSvg;
        }

        private void BuildMaps(XElement xSvg)
        {
            foreach (var item in Maps)
            {
                BuildMap(xSvg, item);
            }
        }

        private void BuildMap(XElement xSvg, MapInfo item)
        {
            var xG = new XElement(ns + "g");
            xSvg.Add(xG);
            // Moves the group's origin to the map's top-left, so the rectangle and labels are
            // drawn from local 0,0.
            xG.Add(new XAttribute("transform", $"translate({item.X},{item.Y})"));
            // The id joins number and alias with a space, so it contains at least one space.
            xG.Add(new XAttribute("id", $"{item.Number} {item.Alias}"));

            var xRect = new XElement(ns + "rect");
            xG.Add(xRect);
            xRect.Add(new XAttribute("width", item.Width));
            xRect.Add(new XAttribute("height", item.Height));
            // The colour is written as six upper-case hex digits, so an RGB of 0xFF8000 becomes
            // #FF8000.
            xRect.Add(new XAttribute("style", $"fill:#{item.Color.RGB:X6};stroke:black;stroke-width:1;stroke-alignment:inner"));

            var xMap = new XElement(ns + "svg");
            xG.Add(xMap);
            xMap.Add(new XAttribute("width", item.Width));
            xMap.Add(new XAttribute("height", item.Height));

            // A viewBox a third of the drawn size scales the labels up threefold; for a 300x150
            // map the viewBox is 0 0 100 50.
            var mapWidth = item.Width / 3;
            var mapHeight = item.Height / 3;
            xMap.Add(new XAttribute("viewBox", $"0 0 {mapWidth} {mapHeight}"));

            var xDims = new XElement(ns + "text");
            xMap.Add(xDims);
            // Centred both ways within the viewBox, so the size label sits in the middle of the
            // map.
            xDims.Add(new XAttribute("x", "50%"));
            xDims.Add(new XAttribute("y", "50%"));
            xDims.Add(new XAttribute("alignment-baseline", "middle"));
            xDims.Add(new XAttribute("text-anchor", "middle"));
            xDims.Value = $"{item.Width}x{item.Height}";

            var xText = new XElement(ns + "text");
            xMap.Add(xText);
            xText.Add(new XAttribute("x", "2"));
            xText.Add(new XAttribute("y", "2"));
            // A hanging baseline with y=2 keeps the label's top just inside the map instead of
            // above it.
            xText.Add(new XAttribute("dominant-baseline", "hanging"));
            xText.Add(new XAttribute("text-anchor", "start"));
            xText.Add(new XAttribute("id", $"start"));
            xText.Value = $"{item.Number} {item.Alias}";
        }
    }
}
