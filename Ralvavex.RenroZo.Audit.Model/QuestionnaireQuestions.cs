/*
 * Models one questionnaire question with its response options, selected response, input type and
 * flags for scanning, pass/fail, mandatory and visibility. Questions link to parents through
 * ParentQuestions, ParentQuestionOffrId and ParentResponseOption, and IsRootParent is derived from
 * DynamicQuestionId alone.
 */
using System;
using System.Collections.Generic;

namespace Ralvavex.RenroZo.Audit.Model
{
public class Question
{
    public Question()
    {
      
    }

	public bool IsRootParent { get {
		// A null or empty DynamicQuestionId is never a root; otherwise the id must end in "_0", so
		// "12_0" is a root while "12_3" and "120" are not.
		if (string.IsNullOrEmpty(this.DynamicQuestionId))
			return false;
		else
			return this.DynamicQuestionId.EndsWith("_0");
	} }
	public List<Question> ParentQuestions { get; set; }
	public int ParentQuestionOffrId;
	public string ParentResponseOption;

	public List<PrivateQuestionMapping> LockedByCustomers { get; set; }
	public string LockedStatus { get; set; }
    public bool IsEditable { get; set; }
    public ResponseOption SelectedResponse { get; set; }
	public List<ResponseOption> ResponseOptions { get; set; }
	public ValueDescription InputType { get; set; }
	public bool IsScanEnabled { get; set; }
	public bool IsPassFailQuestion { get; set; }
    public bool IsMandatory { get; set; }
    public bool IsVisible { get; set; }
    public bool IncludedInTemplate { get; set; }
	public int InputTypeId { get; set; }

	public int DisplaySequence { get; set; }
    public int SequanceNumber { get; set; }
    public bool IsDelete { get; set; }
    public int Priority { get; set; }
    public string Description { get; set; }
    public int QuestionoOfferId { get; set; }
    public int QuestionId { get; set; }
    public bool IsFollowUp { get; set; }
    public string DynamicQuestionId { get; set; }
}
}
