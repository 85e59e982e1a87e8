using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Devart.Shell.Compare
{
  /// <summary>
  /// Represents options that can be customized when comparing or mergeing text files and directories.
  /// </summary>
  public class CompareOptions : CompareOptionsBase
  {
    #region Private fields

    /// <exclude />
    private static TypeConverter colorConverter;

    /// <exclude />
    private Color modifiedColor = DefaultColors.DefaultModifiedBlockColor;

    /// <exclude />
    private Color missingColor = DefaultColors.DefaultMissingBlockColor;

    /// <exclude />
    private Color newColor = DefaultColors.DefaultNewBlockColor;

    /// <exclude />
    private Color movedColor = DefaultColors.DefaultMovedBlockColor;
    #endregion

    #region Properties
    /// <summary>
    /// Specifies the color that is used to hilight modified differences.
    /// </summary>
    /// <value>
    /// A structure representing the color that is used to hilight modified differences.
    /// </value>
    [XmlIgnore]
    public Color ModifiedColor
    {
      get { return modifiedColor; }
      set
      {
        // Raises OnOptionChanged only on a real change, so assigning the same colour does not
        // notify listeners.
        if (modifiedColor != value)
        {
          modifiedColor = value;
          OnOptionChanged();
        }
      }
    }

    /// <summary>
    /// Specifies the color that is used to hilight missing differences.
    /// </summary>
    /// <value>
    /// A structure representing the color that is used to hilight missing differences.
    /// </value>
    [XmlIgnore]
    public Color MissingColor
    {
      get { return missingColor; }
      set
      {
        if (missingColor != value)
        {
          missingColor = value;
          OnOptionChanged();
        }
      }
    }

    /// <summary>
    /// Specifies the color that is used to hilight new differences.
    /// </summary>
    /// <value>
    /// A structure representing the color that is used to hilight new differences.
    /// </value>
    [XmlIgnore]
    public Color NewColor
    {
      get { return newColor; }
      set
      {
        if (newColor != value)
        {
          newColor = value;
          OnOptionChanged();
        }
      }
    }

    /// <summary>
    /// Specifies the color that is used to hilight moved differences.
    /// </summary>
    /// <value>
    /// A structure representing the color that is used to hilight moved differences.
    /// </value>
    [XmlIgnore]
    public Color MovedColor
    {
      get { return movedColor; }
      set
      {
        if (movedColor != value)
        {
          movedColor = value;
          OnOptionChanged();
        }
      }
    }

    /// <summary>
    /// Serialization property for ModifiedColor property.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string ModifiedColorEx
    {
      get
      {
        // Uses the invariant culture so saved settings read back the same under any locale.
        return GetColorConverter().ConvertToInvariantString(ModifiedColor);
      }
      set
      {
        // An unparsable string throws from the converter and leaves the current colour unchanged.
        ModifiedColor = (Color) GetColorConverter().ConvertFromInvariantString(value);
      }
    }

    /// <summary>
    /// Serialization property for MissingColor property.
    /// </summary>
    public string MissingColorEx
    {
      get
      {
        return GetColorConverter().ConvertToInvariantString(MissingColor);
      }
      set
      {
        MissingColor = (Color) GetColorConverter().ConvertFromInvariantString(value);
      }
    }

    /// <summary>
    /// Serialization property for NewColor property.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string NewColorEx
    {
      get
      {
        return GetColorConverter().ConvertToInvariantString(NewColor);
      }
      set
      {
        NewColor = (Color) GetColorConverter().ConvertFromInvariantString(value);
      }
    }

    /// <summary>
    /// Serialization property for MovedColor property.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string MovedColorEx
    {
      get
      {
        return GetColorConverter().ConvertToInvariantString(MovedColor);
      }
      set
      {
        MovedColor = (Color) GetColorConverter().ConvertFromInvariantString(value);
      }
    }

    /// <summary>
    /// Cached lazily. The race between threads is harmless because either converter works the same.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    private static TypeConverter GetColorConverter()
    {
      if (colorConverter == null)
        colorConverter = TypeDescriptor.GetConverter(typeof (Color));
      return colorConverter;
    }    
    #endregion

    /// <summary>
    /// Copies the colours only when the source is a CompareOptions. Each assignment may raise
    /// OnOptionChanged separately.
    /// </summary>
    protected override void AssignInternal(CompareOptionsBase other)
    {
      base.AssignInternal(other);

      CompareOptions source = other as CompareOptions;
      if (source != null)
      {
        MissingColor = source.MissingColor;
        ModifiedColor = source.ModifiedColor;
        MovedColor = source.MovedColor;
        NewColor = source.NewColor;
      }
    }
  }
}
