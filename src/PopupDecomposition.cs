using UnityEngine;

/// <summary>The breakdown question: a yes/no popup that also shows the soul-stone range.</summary>
public class PopupDecomposition : PopupCommonNotice2
{
    public UILabel LabelSoulStoneNum;
}
