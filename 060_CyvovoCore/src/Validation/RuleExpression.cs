namespace Cyvovo.Core.Validation
{

    // EXPLANATION:
    // provides an expression model for rule-based expressions

    //kind of a tricky issue here; we want to  have a generic delegate to do straight rule comparisions,
    //but we do not necessarily have a generic collection of validators, rules etc. for the hierarchy are
    //untyped. So therefore, we type this delegate over "T", which will be fed with the .NET dynamic type  
    //when calling it. As this is not that generic as described above, there is only minimal reflection usage
    //to be maintained.

    public delegate bool RuleExpression<T>(T expression);

}
