namespace iValidator.Core.Informatica
{
    /// <summary>
    /// One check result, reported on the object it concerns.
    /// </summary>
    public class clsInfResult
    {
        public InfResultTypeEnum ResultType;
        public clsInfObjectBase Object;
        public string Text;

        public clsInfResult(InfResultTypeEnum resultType, clsInfObjectBase obj, string text)
        {
            ResultType = resultType;
            Object = obj;
            Text = text;
        }
    }
}
