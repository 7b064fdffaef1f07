/*
 * Picks a PCInput or MobileInput component in Awake, based on the serialized type, and adds it to
 * this object. Other components then install handlers on that component's delegate fields. Each
 * SetExec method wraps the given method in a lambda and assigns it, which replaces any earlier
 * handler for that input instead of adding to it. Awake also installs default handlers that save
 * mouse positions to VectorSaver and reset its data; GetFlickDirection turns VectorSaver's result
 * into a throw direction. The setters need the component, so they must run after Awake, as the
 * Start calls in other components do.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public delegate void InputMethod();
    public delegate void InputMethodFromForce(Vector3 force);

    private enum InputType{
        PC_INPUT,
        MOBILE_INPUT,
    };

    [SerializeField]private InputType type  = InputType.PC_INPUT;
    [SerializeField] private VectorSaver vectorSaver = null;

    /// <summary>
    /// Holds the added component; the setters look it up again with GetComponent rather than
    /// reading this field.
    /// </summary>
    private MonoBehaviour input = null;

    // Use this for initialization
    private void Awake()
    {
        //inputcomponetの追加
        if (type == InputType.PC_INPUT)
        {
            input   = gameObject.AddComponent<PCInput>();
        }
        else if(type == InputType.MOBILE_INPUT )
        {
            input   = gameObject.AddComponent<MobileInput>();
        }
        Debug.Log("inputObjectを生成しました。");

        //デフォルトアクション
        SetExecInputMouseSave(SaveMousePosition);
        // The method group binds the handler to this specific VectorSaver instance.
        SetExecInputInitMouseData(vectorSaver.InitVectorList);
    }

    void FixedUpdate()
    {

    }
    void SaveMousePosition()
    {
        var mousePosition   = Input.mousePosition;
        // Only x is scaled, by 0.15, so horizontal mouse travel counts for less in the flick than
        // vertical travel.
        mousePosition.x     *= 0.15f;
        vectorSaver.SavePosition(mousePosition);
    }
    public Vector3 GetFlickDirection(){
        Vector3 direction   = vectorSaver.GetDirection();
        // y and z are swapped so upward screen movement becomes forward motion along z in the
        // world. Example: (10, 40, 0) becomes (10, 0, 40).
        float buffer        = direction.y;
        direction.y         = direction.z;
        direction.z         = buffer;
        return direction;
    }

    public void SetExecInputPressMethod(InputMethod method)
    {
        if (type == InputType.PC_INPUT)
        {
            var input   = this.GetComponent<PCInput>();
            // Assigning with = replaces any handler set earlier for this input.
            input.inputPress    =  ()=>{method();};
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            var input   = this.GetComponent<MobileInput>();
            input.inputPress    =  ()=>{method();};
        }
        Debug.Log("Callback SetExecInputPressMethod");
    }

    public void SetExecInputDownMethod(InputMethod method)
    {
        if (type == InputType.PC_INPUT)
        {
            var input   = this.GetComponent<PCInput>();
            input.inputDown = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            var input   = this.GetComponent<MobileInput>();
            input.inputDown = () => { method(); };
        }
        Debug.Log("Callback SetExecInputDownMethod");
    }

    public void SetExecInputReleaseMethod(InputMethod method)
    {
        if (type == InputType.PC_INPUT)
        {
            var input = this.GetComponent<PCInput>();
            input.inputRelease  = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            var input   = this.GetComponent<MobileInput>();
            input.inputRelease  =  () => { method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }

    public void SetExecInputDeathBlowMethod(InputMethod method)
    {
        if (type == InputType.PC_INPUT)
        {
            var input = this.GetComponent<PCInput>();
            input.inputDeathBlow    =()=>{method();};
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            var input = this.GetComponent<MobileInput>();
            input.inputDeathBlow = () => { method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }

    public void SetExecInputOpenOptionWindow(InputMethod method)
    {
        if (type == InputType.PC_INPUT)
        {
            var input   = this.GetComponent<PCInput>();
            input.inputOpenOptionWindow =()=>{method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            var input   = this.GetComponent<MobileInput>();
            input.inputOpenOptionWindow =()=>{method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }

    /// <summary>
    /// Awake calls this with SaveMousePosition, so any later call replaces that default.
    /// </summary>
    public void SetExecInputMouseSave(InputMethod method)
    {
        if (type == InputType.PC_INPUT)
        {
            var input   = this.GetComponent<PCInput>();
            input.inputMouseSave    =()=>{method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            var input   = this.GetComponent<MobileInput>();
            input.inputMouseSave    =()=>{method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }

    /// <summary>
    /// Awake calls this with VectorSaver.InitVectorList, so any later call replaces that default.
    /// </summary>
    public void SetExecInputInitMouseData(InputMethod method)
    {
        if (type == InputType.PC_INPUT)
        {
            var input   = this.GetComponent<PCInput>();
            input.inputInitMouseData    =()=>{method();};
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            var input   = this.GetComponent<MobileInput>();
            input.inputInitMouseData    =()=>{method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }

    public void SetExecInputMissionWidgetButton(InputMethod method)
    {
        if (type == InputType.PC_INPUT)
        {
            var input   = this.GetComponent<PCInput>();
            input.inputMissionButton = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            var input   = this.GetComponent<MobileInput>();
            input.inputMissionButton    =()=>{method();};
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }
}
