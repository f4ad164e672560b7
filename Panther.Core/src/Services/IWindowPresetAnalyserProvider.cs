/*
 * Window preset analyser contract: Analyse checks a canvas and returns a bool, ApplyAsync acts on
 * a canvas, and AnalyzerEnabled with Reenable switch the analyser.
 */
using System.Threading.Tasks;

using Panther.Core.Model;
using Panther.Core.ViewModels;

namespace Panther.Core.Services
{
    public interface IWindowPresetAnalyserProvider
    {
        void Initialise();

        void CleanUp();

        bool AnalyzerEnabled { get; set; }

        void Reenable();

        bool Analyse(Canvas canvas);

        Task ApplyAsync(Canvas canvas);
    }
}
