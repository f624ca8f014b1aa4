namespace ValteMex.JobEngine.Routing
{
}
