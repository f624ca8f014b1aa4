namespace ValteMex.VIM.Common.Models
{
    public interface IGetIdentifier<out T>
    {
        T ID { get; }
    }
}
