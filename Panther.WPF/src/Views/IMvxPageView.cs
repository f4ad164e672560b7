/*
 * Hooks a page view receives as navigation leaves it or enters it.
 */
namespace Panther.WPF.Views;

public interface IMvxPageView
{
    void NavigatingFrom();

    void NavigatingTo();
}
