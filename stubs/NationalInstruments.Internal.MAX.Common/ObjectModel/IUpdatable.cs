// Stand-in for the configuration-explorer host: a model that can re-announce its value.
namespace NationalInstruments.Internal.MAX.ObjectModel
{
    public interface IUpdatable
    {
        void Update();
    }
}
