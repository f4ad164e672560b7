/*
 * Built-in input map layout presets: InputMapTemplates holds the list on offer, and each
 * InputMapTemplate writes aliases, positions and sizes into existing InputMapViewModel instances
 * through Apply. The Show24 template places thirteen fixed rectangles, while the grid templates
 * each take a pair of counts.
 */
using System.Collections.Generic;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Devices.Controllers;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Services;
using MvvmCross.Commands;

namespace Panther.Core.ViewModels
{
    public class InputMapTemplates
    {
		/// <summary>
		/// Filled in the constructor in a fixed order, with the Show24 example first.
		/// </summary>
		public List<InputMapTemplate> Templates { get; set; } = new List<InputMapTemplate>();
		
		public InputMapTemplates()
        {
            Templates.Add(new Show24InputMapTemplate("Sectioned Corporate LED Example"));
            Templates.Add(new GridInputMapTemplate("4 maps - 2x2 grid", 2, 2));
            Templates.Add(new GridInputMapTemplate("16 maps - 4x4 grid", 4, 4));
            Templates.Add(new GridInputMapTemplate("32 maps - 8x4 grid", 8, 4));
            Templates.Add(new GridInputMapTemplate("32 maps - 4x8 grid", 4, 8));
            Templates.Add(new GridInputMapTemplate("Top/Bottom - 2x1 grid", 2, 1));
            Templates.Add(new GridInputMapTemplate("Left/Right - 1x2 grid", 1, 2));
            Templates.Add(new GridInputMapTemplate("3 columns - 1x3 grid", 1, 3));
            Templates.Add(new GridInputMapTemplate("3 rows - 3x1 grid", 3, 1));
        }
    }

    public abstract class InputMapTemplate
    {
        protected InputMapTemplate(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>
        /// Implementations change the given map view models in place and return nothing; the list
        /// must already hold enough maps.
        /// </summary>
        public abstract void Apply(List<InputMapViewModel> maps, Resolution resolution);
    }

    public class Show24InputMapTemplate : InputMapTemplate
    {
        public Show24InputMapTemplate(string name) : base(name)
        {
        }

        /// <summary>
        /// Needs at least 13 maps: indexes 0 to 12 are written, a shorter list throws
        /// ArgumentOutOfRangeException, and any maps from index 13 on are left as they are.
        /// </summary>
        public override void Apply(List<InputMapViewModel> maps, Resolution resolution)
		{
            // Top row at Y 0: map 0 covers X 0 to 2560 and map 1 starts at 2560 with width 1280,
            // so together they span X 0 to 3840.
            maps[0].Alias = "CORP_Dials";
            maps[0].X = 0;
            maps[0].Y = 0;
            maps[0].Width = 2560;
            maps[0].Height = 360;

            maps[1].Alias = "CORP_GraphComm24";
            maps[1].X = 2560;
            maps[1].Y = 0;
            maps[1].Width = 1280;
            maps[1].Height = 360;

            maps[2].Alias = "CORP_Background1";
            maps[2].X = 0;
            maps[2].Y = 360;
            maps[2].Width = 1920;
            maps[2].Height = 360;

            maps[3].Alias = "CORP_Menu";
            maps[3].X = 1920;
            maps[3].Y = 360;
            maps[3].Width = 1825;
            maps[3].Height = 360;

            // Map 4 covers Y 720 to 1800 (720 + 1080) on the left, and map 5 beside it ends at Y
            // 1545 (720 + 825).
            maps[4].Alias = "CORP_MainBackground";
            maps[4].X = 0;
            maps[4].Y = 720;
            maps[4].Width = 2560;
            maps[4].Height = 1080;

            maps[5].Alias = "CORP_Welcome";
            maps[5].X = 2560;
            maps[5].Y = 720;
            maps[5].Width = 1280;
            maps[5].Height = 825; 

            // Maps 6 to 8 share Y 1565 and width 420, stepping X by 430 (2560, 2990, 3420), which
            // leaves 10 units between them.
            maps[6].Alias = "CORP_Deskwork";
            maps[6].X = 2560;
            maps[6].Y = 1565;
            maps[6].Width = 420;
            maps[6].Height = 230;

            maps[7].Alias = "CORP_MiniGC24";
            maps[7].X = 2990;
            maps[7].Y = 1565;
            maps[7].Width = 420;
            maps[7].Height = 230;

            maps[8].Alias = "CORP_OpenNow";
            maps[8].X = 3420;
            maps[8].Y = 1565;
            maps[8].Width = 420;
            maps[8].Height = 230;

            // The bottom row uses a separate Y for each map instead of one shared value: 1805,
            // 1800, 1845 and 1800.
            maps[9].Alias = "CORP_Gauges";
            maps[9].X = 0;
            maps[9].Y = 1805;
            maps[9].Width = 2318;
            maps[9].Height = 355;

            maps[10].Alias = "CORP_Alarm";
            maps[10].X = 2320;
            maps[10].Y = 1800;
            maps[10].Width = 205;
            maps[10].Height = 360;

            maps[11].Alias = "CORP_Progress1";
            maps[11].X = 2700;
            maps[11].Y = 1845;
            maps[11].Width = 280;
            maps[11].Height = 270;

            maps[12].Alias = "CORP_Progress2";
            maps[12].X = 3290;
            maps[12].Y = 1800;
            maps[12].Width = 390;
            maps[12].Height = 355;
        }
    }
}
