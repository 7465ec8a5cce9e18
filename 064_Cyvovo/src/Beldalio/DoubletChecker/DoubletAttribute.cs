/*
 * Compares an attribute from incoming import data with its counterpart in existing data and builds
 * a tree of child comparisons below it. Each public constructor stores the two attributes and
 * their list positions, then builds children, then sets the initial selection. ChangeStatus is
 * worked out lazily from the string forms returned by Value and the statuses of children and
 * associated features, and is cached. Association lists also create or reuse DoubletFeature
 * objects held in the shared DoubletRegister, matching import features to existing ones through
 * DoubletCheck and the DoubletEnvironment rules. SetSelectedForExistingEqualAllLevels can later
 * push a selection flag down the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;

namespace Cyvovo.Beldalio.DoubletChecker
{
    using Beldalio = Cyvovo.Novapoint.Novapoint;

  /// <summary>
  /// DoubletAttribute.
  /// </summary>
  public class DoubletAttribute
  {
    /// <summary>
    /// Change status
    /// </summary>
    private ChangeStatusEnum? m_ChangeStatus;

    /// <summary>
    /// Date time code for only dates in format : 2024-01-24
    /// Then add [Time Zero][+00:00]
    /// Time zero equals “12:00:00.0000000”
    /// </summary>
    private const int ONLY_DATECHARACHTERS = 10;

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    private DoubletAttribute()
    {
      // Every public constructor runs this first through this(). ChildAttributes and
      // AssociatedFeatures stay null until a Populate method creates them, so callers must treat
      // null as having no children. A null m_ChangeStatus makes the ChangeStatus getter compute
      // the status on first read. Both actions start at NONE, and only the association constructor
      // that checks type ids changes them.
      ChildAttributes = null;
      AssociatedFeatures = null;
      m_ChangeStatus = null;
      ImportAction = DoubletAction.NONE;
      ExistingAction = DoubletAction.NONE;
    }

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    /// <param name="importAttribute"></param>
    /// <param name="existingAttribute"></param>
    /// <param name="compareRules"></param>
    public DoubletAttribute(QuadriBaseAttribute importAttribute, QuadriBaseAttribute existingAttribute, CompareRules compareRules)
      : this()
    {
      // An index of -1 means the attribute has no recorded position in a list; only the list-based
      // populate methods pass real indices.
      ImportAttribute = importAttribute;
      ExistingAttribute = existingAttribute;
      ExistingAttributeIndex = -1;
      ImportAttributeIndex = -1;

      // Children must exist before SetSelectedValue runs, because it reads ChangeStatus and the
      // getter caches its first result. If selection ran first, the status would be fixed without
      // looking at any children.
      PopulateChildAttributes(compareRules);
      SetSelectedValue();
    }

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    /// <param name="importAttribute"></param>
    /// <param name="existingAttribute"></param>
    /// <param name="compareRules"></param>
    /// <param name="importIndex"></param>
    /// <param name="existingIndex"></param>
    public DoubletAttribute(QuadriBaseAttribute importAttribute, QuadriBaseAttribute existingAttribute, CompareRules compareRules, int importIndex, int existingIndex)
      : this()
    {
      ImportAttribute = importAttribute;
      ExistingAttribute = existingAttribute;
      // Positions of the two attributes in their parent lists; InChildAttribute(int) later matches
      // existing list items by ExistingAttributeIndex.
      ExistingAttributeIndex = existingIndex;
      ImportAttributeIndex = importIndex;

      PopulateChildAttributes(compareRules);
      SetSelectedValue();
    }

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    /// <param name="importAttribute"></param>
    /// <param name="existingAttribute"></param>
    public DoubletAttribute(QuadriBaseAttribute importAttribute, QuadriBaseAttribute existingAttribute)
      : this()
    {
      ImportAttribute = importAttribute;
      ExistingAttribute = existingAttribute;
      ExistingAttributeIndex = -1;
      ImportAttributeIndex = -1;

      // The null literal binds to the CompareRules overload, because ChangeStatusEnum is a value
      // type and cannot take null.
      PopulateChildAttributes(null);
      SetSelectedValue();
    }

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    /// <param name="importAttribute"></param>
    /// <param name="existingAttribute"></param>
    /// <param name="importIndex"></param>
    /// <param name="existingIndex"></param>
    public DoubletAttribute(QuadriBaseAttribute importAttribute, QuadriBaseAttribute existingAttribute, int importIndex, int existingIndex)
      : this()
    {
      ImportAttribute = importAttribute;
      ExistingAttribute = existingAttribute;
      ExistingAttributeIndex = existingIndex;
      ImportAttributeIndex = importIndex;

      PopulateChildAttributes(null);
      SetSelectedValue();
    }

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    /// <param name="importAttribute"></param>
    /// <param name="importIndex"></param>
    public DoubletAttribute(QuadriBaseAttribute importAttribute, int importIndex)
      : this()
    {
      ImportAttribute = importAttribute;
      // With no existing side, the ChangeStatus getter takes its import-only branch, which gives
      // New, or ExistingEqual for an empty string value.
      ExistingAttribute = null;
      ExistingAttributeIndex = -1;
      ImportAttributeIndex = importIndex;

      PopulateChildAttributes(null);
      SetSelectedValue();
    }

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    /// <param name="importAssociationAttribute"></param>
    /// <param name="existingAssociationAttribute"></param>
    /// <param name="importIndex"></param>
    /// <param name="existingIndex"></param>
    public DoubletAttribute(QuadriAssociationAttribute importAssociationAttribute, QuadriAssociationAttribute existingAssociationAttribute, int importIndex, int existingIndex)
      : this()
    {
      // Association pairs skip PopulateChildAttributes, so ChildAttributes stays null here; their
      // link to features is carried by DoubletFeature objects built in the parent's list method.
      ImportAttribute = importAssociationAttribute;
      ExistingAttribute = existingAssociationAttribute;
      ExistingAttributeIndex = existingIndex;
      ImportAttributeIndex = importIndex;

      // Selection runs before the type check below because that check reads both ChangeStatus and
      // Selected, which this call computes and caches.
      SetSelectedValue();

      // For these two association type ids, a differing pair that ends up selected is marked for
      // replacement: the import side is added and the existing side deleted.
      if (importAssociationAttribute.AttributeType.Id == 1500154 || importAssociationAttribute.AttributeType.Id == 1500374)
      {
        // Only a differing, selected pair gets past both checks. Either early return leaves
        // ImportAction and ExistingAction at NONE.
        if (this.ChangeStatus != ChangeStatusEnum.ExistingDifferent)
        {
          return;
        }

        if (this.ChangeStatus == ChangeStatusEnum.ExistingDifferent && !Selected)
        {
          return;
        }

        this.ImportAction = DoubletAction.ADD;
        this.ExistingAction = DoubletAction.DELETE;
      }
    }

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    /// <param name="importAssociationAttribute"></param>
    /// <param name="existingAssociationAttribute"></param>
    /// <param name="importIndex"></param>
    /// <param name="existingIndex"></param>
    /// <param name="changeStatus"></param>
    public DoubletAttribute(QuadriAssociationAttribute importAssociationAttribute, QuadriAssociationAttribute existingAssociationAttribute, int importIndex, int existingIndex, ChangeStatusEnum changeStatus)
      : this()
    {
      // Used for import-only associations with a New status, where the existing side is null and
      // existingIndex is -1.
      ImportAttribute = importAssociationAttribute;
      ExistingAttribute = existingAssociationAttribute;
      ExistingAttributeIndex = existingIndex;
      ImportAttributeIndex = importIndex;
      // The caller's status is stored before selection, so SetSelectedValue uses it and no value
      // comparison takes place.
      ChangeStatus = changeStatus;

      SetSelectedValue();
    }

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    /// <param name="importAttribute"></param>
    /// <param name="importIndex"></param>
    public DoubletAttribute(QuadriAssociationAttribute importAttribute, int importIndex)
      : this()
    {
      ImportAttribute = importAttribute;
      ExistingAttribute = null;
      ExistingAttributeIndex = -1;
      ImportAttributeIndex = importIndex;

      SetSelectedValue();
    }

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    /// <param name="existingAttribute"></param>
    /// <param name="existingIndex"></param>
    /// <param name="changeStatus"></param>
    public DoubletAttribute(QuadriAssociationAttribute existingAttribute, int existingIndex, ChangeStatusEnum changeStatus)
      : this()
    {
      // Existing-only association; the caller gives the status, for example Deleted for entries
      // found only in existing data.
      ImportAttribute = null;
      ExistingAttribute = existingAttribute;
      ExistingAttributeIndex = existingIndex;
      ImportAttributeIndex = -1;
      ChangeStatus = changeStatus;

      SetSelectedValue();
    }

    /// <summary>
    /// Constructor for DoubletAttribute.
    /// </summary>
    /// <param name="existingAttribute"></param>
    /// <param name="changeStatus"></param>
    public DoubletAttribute(QuadriBaseAttribute existingAttribute, ChangeStatusEnum changeStatus)
      : this()
    {
      // Existing-only attribute whose whole subtree carries the caller's status.
      // PopulateChildAttributes(ChangeStatusEnum) passes it to every child it creates.
      ImportAttribute = null;
      ExistingAttribute = existingAttribute;
      ExistingAttributeIndex = -1;
      ImportAttributeIndex = -1;

      PopulateChildAttributes(changeStatus);
      // Setting the status explicitly means the getter never compares values for this node.
      ChangeStatus = changeStatus;

      SetSelectedValue();
    }

    /// <summary>
    /// Import Attribute.
    /// </summary>
    public QuadriBaseAttribute ImportAttribute { get; set; }

    /// <summary>
    /// Existing Attribute.
    /// </summary>
    public QuadriBaseAttribute ExistingAttribute { get; set; }

    // <summary>
    /// Existing Attribute Index.
    /// </summary>
    public int ExistingAttributeIndex { get; set; }

    // <summary>
    /// Import Attribute Index.
    /// </summary>
    public int ImportAttributeIndex { get; set; }

    /// <summary>
    /// Child Attributes.
    /// </summary>
    public List<DoubletAttribute> ChildAttributes { get; private set; }

    // <summary>
    /// Associated Features.
    /// </summary>
    public List<DoubletFeature> AssociatedFeatures { get; private set; }

    // <summary>
    /// Import Action.
    /// </summary>
    public DoubletAction ImportAction { get; set; }

    // <summary>
    /// Existing Action.
    /// </summary>
    public DoubletAction ExistingAction { get; set; }

    /// <summary>
    /// Change Status.
    /// </summary>
    public ChangeStatusEnum ChangeStatus
    {
      get
      {
        // Once computed or set, the status is not worked out again, even if children or associated
        // features change later.
        if (m_ChangeStatus.HasValue)
        {
          return m_ChangeStatus.Value;
        }

        // Default result, and the one kept when neither attribute is present.
        m_ChangeStatus = ChangeStatusEnum.ExistingEqual;

        if (ImportAttribute != null && ExistingAttribute != null)
        {
          // Compares string forms from Value, so equality is textual. For example, two int
          // attributes both holding 5 give "5" and "5" and match. Lists and most structs render as
          // empty strings, so two of them always match here and their status is decided by their
          // children.
          if (ImportValue() != ExistingValue())
          {
            m_ChangeStatus = ChangeStatusEnum.ExistingDifferent;
          }
          else
          {
            if (ChildAttributes != null)
            {
              // Any differing child makes the parent differ. Reading each child's status computes
              // it recursively. For the two type ids below, the parent is still reported equal,
              // and the early return then skips the associated-feature check.
              if (ChildAttributes.Any(doubletAttribute => doubletAttribute.ChangeStatus != ChangeStatusEnum.ExistingEqual))
              {
                m_ChangeStatus = ChangeStatusEnum.ExistingDifferent;

                var typeId = this.AttributeTypePid();
                if (typeId == 1500028 || typeId == 1500015)
                {
                  m_ChangeStatus = ChangeStatusEnum.ExistingEqual;
                }

                return m_ChangeStatus.Value;
              }
            }

            if (AssociatedFeatures != null)
            {
              // An associated DoubletFeature whose own status is not ExistingEqual marks this pair
              // as differing, even when the attribute values match.
              if (AssociatedFeatures.Any(f => f.ChangeStatus != ChangeStatusEnum.ExistingEqual))
              {
                m_ChangeStatus = ChangeStatusEnum.ExistingDifferent;
                return m_ChangeStatus.Value;
              }
            }

            if (ChildAttributes != null)
            {
              if (ChildAttributes.Any(doubletAttribute => doubletAttribute.ChangeStatus != ChangeStatusEnum.ExistingEqual))
              {
                m_ChangeStatus = ChangeStatusEnum.ExistingDifferent;
                return m_ChangeStatus.Value;
              }
            }
            m_ChangeStatus = ChangeStatusEnum.ExistingEqual;
          }
        }
        else if (ImportAttribute != null)
        {
          // An import with no existing counterpart counts as New, except for a string attribute
          // whose value is exactly empty: "" gives ExistingEqual, "A" gives New. A null string
          // value is not equal to string.Empty in this comparison, so it counts as New.
          if (this.ImportAttribute is QuadriStringAttribute)
          {
            if (Value(this.ImportAttribute) == string.Empty)
            {
              m_ChangeStatus = ChangeStatusEnum.ExistingEqual;
            }
            else
            {
              m_ChangeStatus = ChangeStatusEnum.New;
            }
          }
          else
          {
            m_ChangeStatus = ChangeStatusEnum.New;
          }
        }
        else if (ExistingAttribute != null)
        {
          // Existing-only attributes whose status was never set count as ExistingEqual rather than
          // Deleted.
          m_ChangeStatus = ChangeStatusEnum.ExistingEqual;
        }

        return m_ChangeStatus.Value;
      }

      // Assigning a value overrides and caches the status. The list methods use this to copy a
      // DoubletFeature's status onto its association child.
      set { m_ChangeStatus = value; }
    }

    /// <summary>
    /// Selected.
    /// </summary>
    public bool Selected { get; set; }

    /// <summary>
    /// AttributeTypeName.
    /// </summary>
    /// <returns></returns>
    public string AttributeTypeName()
    {
      // Reads the type through AttributeType(), so the import side's type name wins when both
      // sides are present; empty when neither exists.
      QuadriAttributeType attributeType = this.AttributeType();

      if (attributeType != null)
      {
        return attributeType.Name;
      }

      return string.Empty;
    }

    /// <summary>
    /// AttributeTypePid.
    /// </summary>
    /// <returns></returns>
    public int AttributeTypePid()
    {
      // Returns -1 when neither side is present, so the type-id checks in the ChangeStatus getter
      // do not match.
      QuadriAttributeType attributeType = this.AttributeType();

      if (attributeType != null)
      {
        return attributeType.Id;
      }

      return -1;
    }

    /// <summary>
    /// AttributeType.
    /// </summary>
    /// <returns></returns>
    public QuadriAttributeType AttributeType()
    {
      // The import side is checked first; the existing side's type is used only for existing-only
      // pairs.
      if (ImportAttribute != null)
      {
        return ImportAttribute.AttributeType;
      }
      else if (ExistingAttribute != null)
      {
        return ExistingAttribute.AttributeType;
      }

      return null;
    }

    /// <summary>
    /// ImportValue.
    /// </summary>
    /// <returns></returns>
    public string ImportValue()
    {
      // Returns an empty string when there is no import side. The getter compares values only when
      // both sides exist.
      if (ImportAttribute != null)
      {
        return Value(ImportAttribute);
      }

      return string.Empty;
    }

    /// <summary>
    /// ExistingValue.
    /// </summary>
    /// <returns></returns>
    public string ExistingValue()
    {
      // Returns an empty string when there is no existing side, the same as ImportValue.
      if (ExistingAttribute != null)
      {
        return Value(ExistingAttribute);
      }

      return string.Empty;
    }

    /// <summary>
    /// Value.
    /// </summary>
    /// <param name="attribute"></param>
    /// <returns></returns>
    private static string Value(QuadriBaseAttribute attribute)
    {
      // Builds the text that decides value equality in the ChangeStatus getter, so any change here
      // changes which pairs count as differing.
      if (attribute is QuadriStructAttribute)
      {
        // Only one struct type gets a text form: the one holding a blob sub-attribute with the id
        // below. Every other struct gives an empty string, so its status depends only on its
        // children.
        if (attribute.AttributeType.Id != 2001147)
        {
          return string.Empty;
        }

        QuadriStructAttribute metaDataAttribute = attribute as QuadriStructAttribute;
        QuadriBaseAttribute blobAttributeToCheck;
        // A struct of that type without the blob sub-attribute also gives an empty string.
        if (!metaDataAttribute.SubAttributes.TryGetAttribute(1900051, out blobAttributeToCheck))
        {
          return string.Empty;
        }

        QuadriBlobAttribute blobAttribute = blobAttributeToCheck as QuadriBlobAttribute;
        if (blobAttribute != null)
        {
          // Recurses into the blob branch below, so the struct compares by blob file name and
          // content length.
          return Value(blobAttribute);
        }

        return string.Empty;
      }
      else if (attribute is QuadriListAttribute)
      {
        // Lists always render empty, so list equality comes only from the child comparisons built
        // by the populate methods.
        return string.Empty;
      }
      else if (attribute is QuadriStringAttribute)
      {
        QuadriStringAttribute stringAttribute = attribute as QuadriStringAttribute;
        return stringAttribute.Value;
      }
      else if (attribute is QuadriIntAttribute)
      {
        QuadriIntAttribute intAttribute = attribute as QuadriIntAttribute;
        // Uses the attribute object's own ToString, not a Value property, so equality follows
        // whatever that method returns.
        return intAttribute.ToString();
      }
      else if (attribute is QuadriDoubleAttribute)
      {
        QuadriDoubleAttribute doubleAttribute = attribute as QuadriDoubleAttribute;
        return doubleAttribute.ToString();
      }
      else if (attribute is QuadriDateTimeAttribute)
      {
        QuadriDateTimeAttribute dateTimeAttribute = attribute as QuadriDateTimeAttribute;

        // Does it contain only the date? then append [Time Zero][+00:00] to match format in XML
        // Date only format when converting to string : 2024-01-24
        // So add [Time Zero][TZ-code] which means: Time equals 12:00:00 +00:00
        // Always add [+00:00] since importing to database gives same format: for example:
        // 08.01.2024 00:00:00
        // +
        // <creationDate>0001-01-01-05:48</creationDate> in xml
        // 
        // Then both database presentation + xml presentation directly resembles each other:
        // For example:
        // 08.01.2024 00:00:00 00:00
        // 08.01.2024 00:00:00 00:00
        // 
        // So if this was not done we would see this in the presentation:
        // 08.01.2024 00:00:00 00:00
        // 08.01.2024 00:00:00

        // Expected format: [2024-02-08][T][00:00:00.0000000][+][00:00]
        var str = dateTimeAttribute.Value.ToString();
        // A length of 10 matches a date-only string such as "2024-01-24"; only then is the
        // TimeZero resource text appended. Strings of any other length are returned unchanged.
        if (str.Length == ONLY_DATECHARACHTERS)
        {
          str += Cyvovo.Novapoint.Properties.Resources.TimeZero;
        }

        return str;
      }
      else if (attribute is QuadriEnumAttribute)
      {
        QuadriEnumAttribute enumAttribute = attribute as QuadriEnumAttribute;
        // Enums are rendered with the code-then-description format from the Beldalio alias, so two
        // enum values match only if that combined text matches.
        return enumAttribute.Value.ToString(Beldalio.PresentEnumWithCodeFirstAndThenDescription);
      }
      else if (attribute is QuadriBoolAttribute)
      {
        QuadriBoolAttribute boolAttribute = attribute as QuadriBoolAttribute;
        return boolAttribute.Value.ToString();
      }
      else if (attribute is QuadriBlobAttribute)
      {
        QuadriBlobAttribute blobAttribute = attribute as QuadriBlobAttribute;

        // A blob without content gives just its file name. Otherwise the content length is
        // appended, for example "a.pdf - (2048)". Two blobs with the same name and the same length
        // therefore compare equal.
        if (blobAttribute.Value == null)
        {
          return blobAttribute.GetBlobFilename();
        }
        else
        {
          return string.Format("{0} - ({1})", blobAttribute.GetBlobFilename(), blobAttribute.Value.Length);
        }
      }

      // Any other attribute type falls back to its ToString.
      return attribute.ToString();
    }

    /// <summary>
    /// PopulateChildAttributes.
    /// </summary>
    /// <param name="changeStatus"></param>
    private void PopulateChildAttributes(ChangeStatusEnum changeStatus)
    {
      // This overload always treats the pair as existing-only, whether or not an import attribute
      // is set.
      PopulateExistingAttributeChild(changeStatus);
    }

    /// <summary>
    /// PopulateChildAttributes.
    /// </summary>
    /// <param name="compareRules"></param>
    private void PopulateChildAttributes(CompareRules compareRules)
    {
      // Add existing only
      if (ImportAttribute == null && ExistingAttribute != null)
      {
        // An existing-only pair gets existing-side children, all tagged ExistingEqual.
        PopulateExistingAttributeChild(ChangeStatusEnum.ExistingEqual);
        return;
      }
      else if (ImportAttribute == null)
      {
        // With neither side present, no children are created.
        return;
      }

      if (ImportAttribute is QuadriStructAttribute)
      {
        // Struct sub-attributes are paired by attribute type id.
        PopulateStructAttribute(ImportAttribute, ExistingAttribute);
      }
      else if (ImportAttribute is QuadriListAttribute)
      {
        QuadriListAttribute importListAttribute = ImportAttribute as QuadriListAttribute;

        // The existing side may be absent or not a list; the as-cast then gives null, and the list
        // methods treat every import item as unmatched.
        QuadriListAttribute existingListAttribute = ExistingAttribute as QuadriListAttribute;

        // The list kind is decided only by its first element. A null or empty list goes to
        // PopulateListOfPrimitiveAttributes, which creates no children.
        if (importListAttribute.List != null && importListAttribute.List.Count > 0 && importListAttribute.List.GetAttributeAt(0) is QuadriAssociationAttribute)
        {
          PopulateListOfAssociationAttributes(importListAttribute, existingListAttribute, compareRules);
        }
        else if (importListAttribute.List != null && importListAttribute.List.Count > 0 && importListAttribute.List.GetAttributeAt(0) is QuadriStructAttribute)
        {
          PopulateListOfStructAttributes(importListAttribute, existingListAttribute, compareRules);
        }
        else
        {
          PopulateListOfPrimitiveAttributes();
        }
      }
    }

    /// <summary>
    /// PopulateExistingAttributeChild.
    /// </summary>
    /// <param name="changeStatus"></param>
    private void PopulateExistingAttributeChild(ChangeStatusEnum changeStatus)
    {
      // Same first-element dispatch as the import path, plus a branch for blob lists. An existing
      // attribute that is neither a struct nor a list gets no children.
      if (ExistingAttribute is QuadriStructAttribute)
      {
        PopulateExistingStructAttribute(ExistingAttribute, changeStatus);
      }
      else if (ExistingAttribute is QuadriListAttribute)
      {
        QuadriListAttribute existingListAttribute = ExistingAttribute as QuadriListAttribute;

        if (existingListAttribute.List != null && existingListAttribute.List.Count > 0 && existingListAttribute.List.GetAttributeAt(0) is QuadriAssociationAttribute)
        {
          PopulateExistingListOfAssociationAttributes(existingListAttribute, changeStatus);
        }
        else if (existingListAttribute.List != null && existingListAttribute.List.Count > 0 && existingListAttribute.List.GetAttributeAt(0) is QuadriStructAttribute)
        {
          PopulateExistingListOfStructAttributes(existingListAttribute, changeStatus);
        }
        else if (existingListAttribute.List != null && existingListAttribute.List.Count > 0 && existingListAttribute.List.GetAttributeAt(0) is QuadriBlobAttribute)
        {
          PopulateExistingListOfBlobAttribute(existingListAttribute, changeStatus);
        }
        else
        {
          // Any other existing list, including one whose first element is a primitive, becomes one
          // child per non-null item.
          PopulateExistingListOfPrimitiveAttributes(existingListAttribute, changeStatus);
        }
      }
    }

    /// <summary>
    /// PopulateListOfAssociationAttributes.
    /// </summary>
    /// <param name="importListAttribute"></param>
    /// <param name="existingListAttribute"></param>
    /// <param name="compareRules"></param>
    private void PopulateListOfAssociationAttributes(QuadriListAttribute importListAttribute, QuadriListAttribute existingListAttribute, CompareRules compareRules)
    {
      // First pass: each import association is matched to an existing feature, first within this
      // list, then across all existing features, and a child plus a shared DoubletFeature is
      // recorded for it. A second pass below adds the existing entries that no import took.
      for (int j = 0; j < importListAttribute.List.Count; j++)
      {
        QuadriAssociationAttribute importAssociation = importListAttribute.List.GetAttributeAt(j) as QuadriAssociationAttribute;
        if (importAssociation != null)
        {
          QuadriFeatureItem importFeature = importAssociation.AssociatedFeature;

          // On Not Use ignore this.
          List<QuadriFeatureItem> existingFeatures = DoubletCheck.QuadriListToAssociatedFeaturesList(existingListAttribute);

          // Reset for every import item; after the loop it holds the last candidate tried, or
          // null.
          QuadriFeatureItem existingFeatureMatch = null;
          bool added = false;

          // Candidates are looked for only when the existing list has associated features; the
          // list is rebuilt for each import item.
          if (existingFeatures.Count > 0)
          {
            // Sorted with best match first
            List<QuadriFeatureItem> matches = DoubletCheck.GetDoubletMatches(importFeature, existingFeatures, DoubletEnvironment.Instance.Rules);

            int matchesCount = 0;

            if (matches.Count > 0)
            {
              DoubletFeature existingDoublet = null;

              // Candidates are tried best first until one is accepted. A candidate whose existing
              // feature is already in the register is passed over and the next one tried.
              while (matchesCount < matches.Count && !added)
              {
                existingFeatureMatch = matches[matchesCount];

                if (existingFeatureMatch != null)
                {
                  // Maps the matched feature back to its position in the existing list by
                  // FeatureId; that position becomes the child's ExistingAttributeIndex.
                  int index = GetIndexForFeature(existingListAttribute, existingFeatureMatch);
                  QuadriAssociationAttribute existingAssociation = existingListAttribute.List.GetAttributeAt(index) as QuadriAssociationAttribute;
                  if (existingAssociation != null)
                  {
                    // If the import feature was already paired elsewhere, its registered
                    // DoubletFeature is reused, so every place it appears shares one status and
                    // selection and no second registration happens.
                    if (DoubletRegister.Register.IsRegistered(importFeature))
                    {
                      existingDoublet = DoubletRegister.Register.GetDoublet(importFeature);
                      DoubletAttribute doubletAttribute = new DoubletAttribute(importAssociation, existingAssociation, j, index);

                      if (ChildAttributes == null)
                      {
                        ChildAttributes = new List<DoubletAttribute>();
                      }

                      ChildAttributes.Add(doubletAttribute);

                      // AssociatedFeatures collects only feature types that have no entry in the
                      // presentation rules.
                      if (ShallAddToAssociatedFeatures(existingDoublet.FeatureTypeId))
                      {
                        if (AssociatedFeatures == null)
                        {
                          AssociatedFeatures = new List<DoubletFeature>();
                        }

                        AssociatedFeatures.Add(existingDoublet);
                      }

                      // The child takes its status and selection from the feature and overrides
                      // what its constructor computed. ImportAction and ExistingAction chosen in
                      // the constructor are not recomputed.
                      doubletAttribute.ChangeStatus = existingDoublet.ChangeStatus;
                      doubletAttribute.Selected = existingDoublet.Selected;
                      added = true;
                    }
                    else if (!DoubletRegister.Register.IsExistingRegistered(existingAssociation.AssociatedFeature))
                    {
                      // A new pairing: a DoubletFeature compares the two features under the
                      // environment rules and is registered below, so later lookups find it.
                      existingDoublet = new DoubletFeature(importFeature, existingAssociation.AssociatedFeature, DoubletEnvironment.Instance.Rules);
                      DoubletAttribute doubletAttribute = new DoubletAttribute(importAssociation, existingAssociation, j, index);

                      if (ChildAttributes == null)
                      {
                        ChildAttributes = new List<DoubletAttribute>();
                      }

                      ChildAttributes.Add(doubletAttribute);

                      if (ShallAddToAssociatedFeatures(existingDoublet.FeatureTypeId))
                      {
                        if (AssociatedFeatures == null)
                        {
                          AssociatedFeatures = new List<DoubletFeature>();
                        }

                        AssociatedFeatures.Add(existingDoublet);
                      }

                      doubletAttribute.ChangeStatus = existingDoublet.ChangeStatus;
                      doubletAttribute.Selected = existingDoublet.Selected;

                      DoubletRegister.Register.Add(existingDoublet.FeatureTypeId, existingDoublet);
                      added = true;
                    }

                    matchesCount++;
                  }
                }
              }
            }
          }

          // No candidate in this list was accepted; the item is then handled as new or matched
          // against data outside this list.
          if (!added)
          {
            // If not found then add a new featureItem from the list.
            DoubletFeature existingDoublet = null;

            // Global matching against all existing features is skipped for types listed in
            // ReplaceWhenEqualType.
            if (AllowCompareWithAll(importFeature.FeatureTypeId, DoubletEnvironment.Instance.Rules) == true)
            {
              existingFeatureMatch = DoubletCheck.GetDoubletMatch(importFeature, DoubletEnvironment.Instance.ExistingFeatures, DoubletEnvironment.Instance.Rules);
            }

            // No counterpart anywhere: the child is import-only with status New and existing index
            // -1.
            if (existingFeatureMatch == null) // New
            {
              DoubletAttribute doubletAttribute = new DoubletAttribute(importAssociation, null, j, -1, ChangeStatusEnum.New);

              if (ChildAttributes == null)
              {
                ChildAttributes = new List<DoubletAttribute>();
              }

              ChildAttributes.Add(doubletAttribute);

              // The import feature's DoubletFeature is reused if registered; otherwise an
              // import-only one is created and registered.
              if (DoubletRegister.Register.IsRegistered(importFeature))
              {
                existingDoublet = DoubletRegister.Register.GetDoublet(importFeature);
              }
              else
              {
                existingDoublet = new DoubletFeature(importFeature, null);

                DoubletRegister.Register.Add(existingDoublet.FeatureTypeId, existingDoublet);
              }

              if (ShallAddToAssociatedFeatures(existingDoublet.FeatureTypeId))
              {
                if (AssociatedFeatures == null)
                {
                  AssociatedFeatures = new List<DoubletFeature>();
                }

                AssociatedFeatures.Add(existingDoublet);
              }
            }
            else // Existing equal
            {
              // A counterpart exists outside this list, so the child holds only the import
              // association; the pairing lives in the DoubletFeature.
              DoubletFeature existingFeatureMatchDoublet = null;

              if (DoubletRegister.Register.IsRegistered(importFeature))
              {
                existingFeatureMatchDoublet = DoubletRegister.Register.GetDoublet(importFeature);

                // The named argument selects the (QuadriAssociationAttribute, int) constructor,
                // giving an import-only child.
                DoubletAttribute doubletAttribute = new DoubletAttribute(importAssociation, importIndex: j);

                if (ChildAttributes == null)
                {
                  ChildAttributes = new List<DoubletAttribute>();
                }

                ChildAttributes.Add(doubletAttribute);

                if (ShallAddToAssociatedFeatures(existingFeatureMatchDoublet.FeatureTypeId))
                {
                  if (AssociatedFeatures == null)
                  {
                    AssociatedFeatures = new List<DoubletFeature>();
                  }

                  AssociatedFeatures.Add(existingFeatureMatchDoublet);
                }

                doubletAttribute.ChangeStatus = existingFeatureMatchDoublet.ChangeStatus;
                doubletAttribute.Selected = existingFeatureMatchDoublet.Selected;
              }
              else
              {
                // The matched existing feature is not yet claimed, so it is paired with this
                // import feature.
                if (!DoubletRegister.Register.IsExistingRegistered(existingFeatureMatch))
                {
                  existingDoublet = new DoubletFeature(importFeature, existingFeatureMatch, DoubletEnvironment.Instance.Rules);
                  DoubletAttribute doubletAttribute = new DoubletAttribute(importAssociation, j);

                  if (ChildAttributes == null)
                  {
                    ChildAttributes = new List<DoubletAttribute>();
                  }

                  ChildAttributes.Add(doubletAttribute);

                  if (ShallAddToAssociatedFeatures(existingDoublet.FeatureTypeId))
                  {
                    if (AssociatedFeatures == null)
                    {
                      AssociatedFeatures = new List<DoubletFeature>();
                    }

                    AssociatedFeatures.Add(existingDoublet);
                  }

                  doubletAttribute.ChangeStatus = existingDoublet.ChangeStatus;
                  doubletAttribute.Selected = existingDoublet.Selected;
                }
                else
                {
                  // The existing feature is already claimed by another import, so this import gets
                  // an unpaired DoubletFeature and a warning naming both features is logged.
                  existingDoublet = new DoubletFeature(importFeature, null);
                  ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).WarnFormat(Cyvovo.Novapoint.Properties.Resources.TwoOrMoreMatchesWithExisting, existingFeatureMatch.Name, importFeature.Name);
                }

                // Registers the DoubletFeature from either branch above. In the
                // reused-registration branch nothing is registered.
                DoubletRegister.Register.Add(existingDoublet.FeatureTypeId, existingDoublet);
              }
            }
          }
        }
      }

      // Add existings
      if (existingListAttribute != null && existingListAttribute.List != null)
      {
        // Second pass: every existing association whose feature no child already holds becomes a
        // child marked Deleted.
        for (int j = 0; j < existingListAttribute.List.Count; j++)
        {
          QuadriAssociationAttribute existingAssociation = existingListAttribute.List.GetAttributeAt(j) as QuadriAssociationAttribute;
          if (existingAssociation != null)
          {
            if (ChildAttributes == null)
            {
              ChildAttributes = new List<DoubletAttribute>();
            }

            // Compares feature Guids against children that have an existing side; import-only
            // children never block an existing entry here.
            bool existingDoubletAlreadyAdded = ChildAttributes.Where(doubletAttr => doubletAttr.ExistingAttribute != null).Select(doubletAttr => doubletAttr.ExistingAttribute).OfType<QuadriAssociationAttribute>().Any(doubletAttr => existingAssociation.AssociatedFeature.Guid == doubletAttr.AssociatedFeature.Guid);
            if (existingDoubletAlreadyAdded == false)
            {
              if (existingAssociation.AssociatedFeature != null)
              {
                // Uses the five-argument association constructor: no import side, import index 0,
                // existing index j, status Deleted.
                DoubletAttribute doubletAttribute = new DoubletAttribute(null, existingAssociation, 0, j, ChangeStatusEnum.Deleted);

                ChildAttributes.Add(doubletAttribute);

                // If this existing feature is already registered elsewhere, the child keeps
                // Deleted and the selection its constructor chose, and no feature is attached.
                if (!DoubletRegister.Register.IsExistingRegistered(existingAssociation.AssociatedFeature))
                {
                  DoubletFeature existingDoublet = null;

                  // For implicit and owner affiliations the feature is built as Deleted with the
                  // compare rules; for other affiliations it is built as an existing-only pair
                  // with no import side.
                  if (existingAssociation.AffiliationTypeForAssociatedFeature == QuadriAffiliationType.Implicit || existingAssociation.AffiliationTypeForAssociatedFeature == QuadriAffiliationType.Owner || existingAssociation.AffiliationTypeForAssociatedFeature == QuadriAffiliationType.OwnerOptionalToCreateIfMissing)
                  {
                    existingDoublet = new DoubletFeature(existingAssociation.AssociatedFeature, ChangeStatusEnum.Deleted, compareRules);
                  }
                  else
                  {
                    existingDoublet = new DoubletFeature(null, existingAssociation.AssociatedFeature);
                  }

                  if (ShallAddToAssociatedFeatures(existingDoublet.FeatureTypeId))
                  {
                    if (AssociatedFeatures == null)
                    {
                      AssociatedFeatures = new List<DoubletFeature>();
                    }

                    AssociatedFeatures.Add(existingDoublet);
                  }

                  doubletAttribute.ChangeStatus = existingDoublet.ChangeStatus;
                  doubletAttribute.Selected = existingDoublet.Selected;

                  DoubletRegister.Register.Add(existingDoublet.FeatureTypeId, existingDoublet);
                }
              }
            }
          }
        }
      }

    }

    /// <summary>
    /// AllowCompareWithAll.
    /// </summary>
    /// <param name="typeId"></param>
    /// <param name="compareRules"></param>
    /// <returns></returns>
    private bool AllowCompareWithAll(int typeId, CompareRules compareRules)
    {
      // Returns true unless typeId is listed in ReplaceWhenEqualType. Null rules or an empty list
      // also give true; for example, a list holding {X} with typeId X gives false.
      bool allow = true;

      if (compareRules != null)
      {
        if (compareRules.ReplaceWhenEqualType != null && compareRules.ReplaceWhenEqualType.Count > 0)
        {
          if (compareRules.ReplaceWhenEqualType.Contains(typeId) == true)
          {
            allow = false;
          }
        }
      }

      return allow;
    }

    /// <summary>
    /// GetIndexForFeature.
    /// </summary>
    /// <param name="listAttribute"></param>
    /// <param name="existingItem"></param>
    /// <returns></returns>
    private int GetIndexForFeature(QuadriListAttribute listAttribute, QuadriFeatureItem existingItem)
    {
      // Returns the first position whose association points to a feature with the same FeatureId,
      // skipping non-association items, or -1 if none does.
      int index = -1;

      for (int i = 0; i < listAttribute.List.Count; i++)
      {
        QuadriAssociationAttribute quadriAssociation = listAttribute.List.GetAttributeAt(i) as QuadriAssociationAttribute;

        if (quadriAssociation != null && existingItem.FeatureId == quadriAssociation.AssociatedFeature.FeatureId)
        {
          index = i;
          break;
        }
      }

      return index;
    }

    /// <summary>
    /// PopulateExistingListOfAssociationAttributes.
    /// </summary>
    /// <param name="existingListAttribute"></param>
    /// <param name="changeStatus"></param>
    private void PopulateExistingListOfAssociationAttributes(QuadriListAttribute existingListAttribute, ChangeStatusEnum changeStatus)
    {
      // Existing-only association lists: each association becomes a child carrying the given
      // status, and its feature is found in the register or created with that status and
      // registered.
      for (int j = 0; j < existingListAttribute.List.Count; j++)
      {
        QuadriAssociationAttribute existingAssociation = existingListAttribute.List.GetAttributeAt(j) as QuadriAssociationAttribute;
        if (existingAssociation != null)
        {
          DoubletAttribute doubletAttribute = new DoubletAttribute(existingAssociation, j, changeStatus);

          if (ChildAttributes == null)
          {
            ChildAttributes = new List<DoubletAttribute>();
          }

          ChildAttributes.Add(doubletAttribute);

          QuadriFeatureItem existingFeature = existingAssociation.AssociatedFeature;
          if (existingFeature != null)
          {
            DoubletFeature existingDoublet;

            // A DoubletFeature already registered for this existing feature is reused, and the
            // child adopts its status and selection instead of the passed status.
            if ((existingDoublet = DoubletRegister.Register.GetExistingDoubletFromAll(existingFeature)) != null)
            {
              if (ShallAddToAssociatedFeatures(existingDoublet.FeatureTypeId))
              {
                if (AssociatedFeatures == null)
                {
                  AssociatedFeatures = new List<DoubletFeature>();
                }

                AssociatedFeatures.Add(existingDoublet);
              }

              doubletAttribute.ChangeStatus = existingDoublet.ChangeStatus;
              doubletAttribute.Selected = existingDoublet.Selected;
            }
            else
            {
              // A newly created feature carries the passed status; the child copies its status and
              // selection from it before it is registered.
              existingDoublet = new DoubletFeature(existingFeature, changeStatus);

              if (ShallAddToAssociatedFeatures(existingDoublet.FeatureTypeId))
              {
                if (AssociatedFeatures == null)
                {
                  AssociatedFeatures = new List<DoubletFeature>();
                }

                AssociatedFeatures.Add(existingDoublet);
              }

              doubletAttribute.ChangeStatus = existingDoublet.ChangeStatus;
              doubletAttribute.Selected = existingDoublet.Selected;

              DoubletRegister.Register.Add(existingFeature.FeatureTypeId, existingDoublet);
            }
          }
        }
      }
    }

    /// <summary>
    /// PopulateListOfStructAttributes.
    /// </summary>
    /// <param name="importListAttribute"></param>
    /// <param name="existingListAttribute"></param>
    /// <param name="compareRules"></param>
    private void PopulateListOfStructAttributes(QuadriListAttribute importListAttribute, QuadriListAttribute existingListAttribute, CompareRules compareRules)
    {
      // Struct lists are matched item by item. Per-type rules allow matching by content; otherwise
      // items are paired by position, and existing items left over are added afterwards.
      for (int j = 0; j < importListAttribute.List.Count; j++)
      {
        QuadriStructAttribute importStructAttribute = importListAttribute.List.GetAttributeAt(j) as QuadriStructAttribute;
        if (importStructAttribute != null)
        {
          DoubletAttribute doubletAttribute;

          // With no existing list, each struct item becomes an import-only child.
          if (existingListAttribute == null)
          {
            // Added
            doubletAttribute = new DoubletAttribute(importStructAttribute, j);

            if (ChildAttributes == null)
            {
              ChildAttributes = new List<DoubletAttribute>();
            }

            ChildAttributes.Add(doubletAttribute);
          }
          else
          {
            AttributeRules attributeRules;
            // When the struct type has attribute rules, DoubletCheck.PerformAttributeCheck chooses
            // the counterpart through an index map of the existing list and returns the child. A
            // null compareRules would stop at this lookup.
            compareRules.RulesPerAttributeType.TryGetValue(importStructAttribute.AttributeType.Id, out attributeRules);
            if (attributeRules != null && attributeRules.Count > 0)
            {
              Dictionary<int, QuadriBaseAttribute> indexMap = DoubletCheck.QuadriListToIndexMap(existingListAttribute);
              doubletAttribute = DoubletCheck.PerformAttributeCheck(importStructAttribute, j, indexMap, compareRules);
            }
            else if (j < existingListAttribute.List.Count)
            {
              QuadriStructAttribute existingStructAttribute = existingListAttribute.List.GetAttributeAt(j) as QuadriStructAttribute;
              doubletAttribute = new DoubletAttribute(importStructAttribute, existingStructAttribute, j, j);
            }
            else
            {
              doubletAttribute = new DoubletAttribute(importStructAttribute, j);
            }

            if (ChildAttributes == null)
            {
              ChildAttributes = new List<DoubletAttribute>();
            }

            ChildAttributes.Add(doubletAttribute);
          }
        }
      }

      // Add existings
      if (existingListAttribute != null && existingListAttribute.List != null)
      {
        // Existing items whose position no child holds get an existing-only child. With 1 import
        // and 3 existing items paired by position, positions 1 and 2 are added. Their status is
        // computed as ExistingEqual, not Deleted as in association lists.
        for (int j = 0; j < existingListAttribute.List.Count; j++)
        {
          QuadriStructAttribute existingStructAttribute = existingListAttribute.List.GetAttributeAt(j) as QuadriStructAttribute;
          if (!InChildAttribute(j))
          {
            if (ChildAttributes == null)
            {
              ChildAttributes = new List<DoubletAttribute>();
            }

            ChildAttributes.Add(new DoubletAttribute(null, existingStructAttribute, compareRules, -1, j));
          }
        }
      }
    }

    /// <summary>
    /// PopulateExistingListOfStructAttributes.
    /// </summary>
    /// <param name="existingListAttribute"></param>
    /// <param name="changeStatus"></param>
    private void PopulateExistingListOfStructAttributes(QuadriListAttribute existingListAttribute, ChangeStatusEnum changeStatus)
    {
      // Each existing struct item is wrapped with the given status; that constructor passes the
      // status on to its sub-attributes too.
      for (int j = 0; j < existingListAttribute.List.Count; j++)
      {
        QuadriStructAttribute existingStructAttribute = existingListAttribute.List.GetAttributeAt(j) as QuadriStructAttribute;
        if (existingStructAttribute != null)
        {
          DoubletAttribute doubletAttribute = new DoubletAttribute(existingStructAttribute, changeStatus);
          if (ChildAttributes == null)
          {
            ChildAttributes = new List<DoubletAttribute>();
          }

          ChildAttributes.Add(doubletAttribute);
        }
      }
    }

    /// <summary>
    /// PopulateExistingListOfBlobAttribute.
    /// </summary>
    /// <param name="existingListAttribute"></param>
    /// <param name="changeStatus"></param>
    private void PopulateExistingListOfBlobAttribute(QuadriListAttribute existingListAttribute, ChangeStatusEnum changeStatus)
    {
      // Blob items are wrapped with the given status; no list index is recorded, so
      // ExistingAttributeIndex stays -1.
      for (int i = 0; i < existingListAttribute.List.Count; i++)
      {
        QuadriBlobAttribute existingBlobAttribute = existingListAttribute.List.GetAttributeAt(i) as QuadriBlobAttribute;
        if (existingBlobAttribute != null)
        {
          DoubletAttribute doubletAttribute = new DoubletAttribute(existingBlobAttribute, changeStatus);
          if (ChildAttributes == null)
          {
            ChildAttributes = new List<DoubletAttribute>();
          }

          ChildAttributes.Add(doubletAttribute);
        }
      }
    }

    /// <summary>
    /// PopulateStructAttribute.
    /// </summary>
    /// <param name="importAttribute"></param>
    /// <param name="existingAttribute"></param>
    private void PopulateStructAttribute(QuadriBaseAttribute importAttribute, QuadriBaseAttribute existingAttribute)
    {
      // Pairs import sub-attributes with existing ones of the same type id. Sub-attributes present
      // only in the existing struct get no child here.
      QuadriStructAttribute importStructAttribute = importAttribute as QuadriStructAttribute;
      if (importStructAttribute == null || importStructAttribute.SubAttributes == null)
      {
        return;
      }

      // Replaces any earlier children; a struct without SubAttributes leaves ChildAttributes null.
      ChildAttributes = new List<DoubletAttribute>();
      for (int i = 0; i < importStructAttribute.SubAttributes.Count; i++)
      {
        DoubletAttribute doubletAttribute = null;

        QuadriBaseAttribute subAttribute = importStructAttribute.SubAttributes.GetAttributeAt(i);
        if (subAttribute != null)
        {
          QuadriStructAttribute existingStructAttribute = existingAttribute as QuadriStructAttribute;
          if (existingStructAttribute != null && existingStructAttribute.SubAttributes != null)
          {
            QuadriBaseAttribute existingSubAttribute;
            existingStructAttribute.SubAttributes.TryGetAttribute(subAttribute.AttributeType.Id, out existingSubAttribute);

            // A found counterpart gives a pair; a missing one leaves doubletAttribute null so the
            // import-only case below applies.
            if (existingSubAttribute != null)
            {
              doubletAttribute = new DoubletAttribute(subAttribute, existingSubAttribute);
            }
          }

          if (doubletAttribute == null)
          {
            // Binds to the two-attribute constructor with a null existing side, so the child's
            // status is New, or ExistingEqual for an empty string.
            doubletAttribute = new DoubletAttribute(subAttribute, null);
          }

          if (ChildAttributes == null)
          {
            ChildAttributes = new List<DoubletAttribute>();
          }

          ChildAttributes.Add(doubletAttribute);
        }
      }
    }

    /// <summary>
    /// PopulateExistingStructAttribute.
    /// </summary>
    /// <param name="existingAttribute"></param>
    /// <param name="changeStatus"></param>
    private void PopulateExistingStructAttribute(QuadriBaseAttribute existingAttribute, ChangeStatusEnum changeStatus)
    {
      // Every non-null sub-attribute of an existing-only struct becomes a child with the given
      // status; the list is replaced as in PopulateStructAttribute.
      QuadriStructAttribute existingStructAttribute = existingAttribute as QuadriStructAttribute;
      if (existingStructAttribute == null || existingStructAttribute.SubAttributes == null)
      {
        return;
      }

      ChildAttributes = new List<DoubletAttribute>();
      for (int i = 0; i < existingStructAttribute.SubAttributes.Count; i++)
      {
        QuadriBaseAttribute subAttribute = existingStructAttribute.SubAttributes.GetAttributeAt(i);
        if (subAttribute != null)
        {
          DoubletAttribute doubletAttribute = new DoubletAttribute(subAttribute, changeStatus);

          if (ChildAttributes == null)
          {
            ChildAttributes = new List<DoubletAttribute>();
          }

          ChildAttributes.Add(doubletAttribute);
        }
      }
    }

    /// <summary>
    /// PopulateListOfPrimitiveAttributes.
    /// </summary>
    private void PopulateListOfPrimitiveAttributes()
    {
    }

    /// <summary>
    /// Each non-null item of an existing primitive list becomes a child carrying the given status.
    /// </summary>
    private void PopulateExistingListOfPrimitiveAttributes(QuadriListAttribute existingListAttribute, ChangeStatusEnum changeStatus)
    {
      for (int i = 0; i < existingListAttribute.List.Count; i++)
      {
        QuadriBaseAttribute attribute = existingListAttribute.List.GetAttributeAt(i);
        if (attribute != null)
        {
          DoubletAttribute doubletAttribute = new DoubletAttribute(attribute, changeStatus);
          if (ChildAttributes == null)
          {
            ChildAttributes = new List<DoubletAttribute>();
          }

          ChildAttributes.Add(doubletAttribute);
        }
      }
    }

    private bool InChildAttribute(QuadriStructAttribute structAttribute)
    {
      return ChildAttributes.Where(doubletAttribute => doubletAttribute.ExistingAttribute != null).Any(doubletAttribute => doubletAttribute.ExistingAttribute.GetId() == structAttribute.GetId());
    }

    /// <summary>
    /// True when a child with an existing side holds the given existing list position; used to find
    /// leftover existing struct items.
    /// </summary>
    private bool InChildAttribute(int existingIndex)
    {
      return ChildAttributes.Where(doubletAttribute => doubletAttribute.ExistingAttribute != null).Any(doubletAttribute => doubletAttribute.ExistingAttributeIndex == existingIndex);
    }

    /// <summary>
    /// ShallAddToAssociatedFeatures.
    /// </summary>
    /// <param name="featureTypeId"></param>
    /// <returns></returns>
    private static bool ShallAddToAssociatedFeatures(int featureTypeId)
    {
      // True when the feature type has no entry in the presentation rules; only those features go
      // into AssociatedFeatures.
      return !DoubletEnvironment.Instance.Rules.PresentationRules.ContainsKey(featureTypeId);
    }

    /// <summary>
    /// Set Selected value
    /// </summary>
    private void SetSelectedValue()
    {
      // Sets the initial selection. Reading ChangeStatus here also computes and caches it, which
      // is why every constructor calls this method last.
      if (ImportAttribute != null && ExistingAttribute != null)
      {
        int id = ImportAttribute.AttributeType.Id;

        // These type ids are never preselected, whatever their status.
        switch (id)
        {
          case 1500339: // Egenskap - HĂ„, MATERIAL ELLER UTFĂRANDE, Air no selection
          case 1500351: // Egenskap - HĂ„, OMRĂDE ELLER AVGRĂNSNINGSOBJEKT, Area no selection
          case 2001187:
            Selected = false;
            return;
        }

        // Selected when any child is New, or is differing and already selected; this node's own
        // status is not checked. For example, children [ExistingEqual, New] give true.
        if (id == 1500165)
        {
          Selected = ChildAttributes.Any(
            child =>
              child.ChangeStatus == ChangeStatusEnum.ExistingDifferent && child.Selected == true ||
              child.ChangeStatus == ChangeStatusEnum.New);
          return;
        }

        if (id == 1500153)
        {
          Selected = ChildAttributes.Any(
            child =>
              child.ChangeStatus == ChangeStatusEnum.ExistingDifferent && child.Selected == true ||
              child.ChangeStatus == ChangeStatusEnum.New);
          return;
        }

        // For these two ids, a differing pair is selected only if some child is selected. It then
        // also selects all children and associated features and updates their attributes. An equal
        // pair falls through to the default rule.
        if (id == 1500373 || id == 1500053)
        {
          if (this.ChangeStatus == ChangeStatusEnum.ExistingDifferent)
          {
            bool childSelected = ChildAttributes.Any(child => child.Selected);
            if (childSelected == true)
            {
              if (ChildAttributes != null)
              {
                foreach (DoubletAttribute child in ChildAttributes)
                {
                  child.Selected = true;
                }
              }

              // Update geometry
              if (AssociatedFeatures != null && AssociatedFeatures.Count > 0)
              {
                foreach (DoubletFeature associatedFeature in AssociatedFeatures)
                {
                  associatedFeature.UpdateAttributesAndSpatialAttributesWithSelected(true);

                  associatedFeature.Selected = true;
                }
              }

              Selected = true; // This will carried upwards in the tree by associationfeature and attribute starting at 1013 Association

              return;
            }
            else
            {
              Selected = false;
              return;
            }
          }
        }

        // Default for pairs: selected unless the values are equal.
        Selected = ChangeStatus == ChangeStatusEnum.ExistingEqual ? false : true;
      }
      else if (ChangeStatus == ChangeStatusEnum.Deleted)
      {
        if (ExistingAttribute != null)
        {
          // Deleted entries of these type ids are preselected for deletion; every other deleted
          // entry starts unselected.
          if (ExistingAttribute.AttributeType.Id == 1500374 ||
            ExistingAttribute.AttributeType.Id == 1500054 ||
            ExistingAttribute.AttributeType.Id == 1500373 ||
            ExistingAttribute.AttributeType.Id == 1500053 ||
            ExistingAttribute.AttributeType.Id == 1500264)
          {
            Selected = true;
          }
          else
          {
            Selected = false;
          }
        }
        else
        {
          Selected = false;
        }
      }
      else
      {
        // One-sided entries: New is preselected, ExistingEqual is not.
        Selected = ChangeStatus == ChangeStatusEnum.ExistingEqual ? false : true;
      }
    }

    /// <summary>
    /// Top up on attributes and setting selected.
    /// Does not handle the changes in attribues, just update selected for all levels.
    /// </summary>
    /// <param name="selected"></param>
    public void SetSelectedForExistingEqualAllLevels(bool selected)
    {
      // Only ExistingEqual and ExistingDifferent nodes take the flag; New and Deleted nodes keep
      // their own selection.
      if (ChangeStatus == ChangeStatusEnum.ExistingEqual || ChangeStatus == ChangeStatusEnum.ExistingDifferent)
      {
        Selected = selected;
      }

      if (AssociatedFeatures != null && AssociatedFeatures.Count > 0)
      {
        foreach (DoubletFeature associatedFeature in AssociatedFeatures)
        {
          // Updates the associated feature's attributes and spatial attributes with the given
          // flag.
          associatedFeature.UpdateAttributesAndSpatialAttributesWithSelected(selected);

          associatedFeature.Selected = true;
        }
      }

      if (ChildAttributes != null && ChildAttributes.Count > 0)
      {
        foreach (DoubletAttribute child in ChildAttributes)
        {
          // Recurses into every child, including children of New or Deleted nodes, so the flag
          // reaches all matching descendants.
          child.SetSelectedForExistingEqualAllLevels(selected);
        }
      }
    }
  }
}
