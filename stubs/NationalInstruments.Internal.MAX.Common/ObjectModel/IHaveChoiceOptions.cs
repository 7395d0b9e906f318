// Stand-in for the configuration-explorer host: a property model whose values have captions.
namespace NationalInstruments.Internal.MAX.ObjectModel
{
    public interface IHaveChoiceOptions
    {
        ChoiceOptionList ChoiceOptions { get; }
    }
}
