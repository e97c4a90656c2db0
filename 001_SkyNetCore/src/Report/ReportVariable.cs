/*
 * Name and value pair for a report variable; the constructor sets both once, and the value is an
 * untyped object.
 */
namespace Sky.NetCore.Report
{

    public class ReportVariable
    {
         public string VariableName { get; private set; }

        public object VariableValue { get; private set; }

        public ReportVariable(string variableName, object variableValue)
        {
            VariableName = variableName;
            VariableValue = variableValue;
        }

    }
}
