namespace ValteMex.Orion.Core.Common
{
    public interface IBusinessLayer
    {
    }
}
