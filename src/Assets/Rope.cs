using UnityEngine;
using System.Collections;
using myClasses;

//-----------------------------------------------
//This class defines the properties of the rope.
//It starts off with data declartions,
//then Start() function which collects and prepares all
//the necessary data of the rope,
//then the Update() function which updates the rope
//all other functions are helpers.
//-----------------------------------------------
public class Rope : MonoBehaviour 
{
	//A reference of the transform of this script
	//for optimisation reasons.
	public Transform thisTransform;
	
	//Array containing all the rope joints of the rope
	//each joint has rigidbody2d, hingejoint2d and sprite.
    public Transform[] ropeJoints;
	
	//Optimisation: Because this is a 2D game, we can store hte info in an array
	//as we will know for sure, that we will not need more. This saves time
	//when getting componenets using GetComponent().
    private Rigidbody2D[] rigidBodys;

    //Reference to the line renderer component.
    private LineRenderer lineRenderer;

	//When true, the rope width, joints, rigidbodies and joint sprites
	//are reconfigured by ConfigureRope().
    public bool configureRope;
	
	//The distance between each point, this is called outerwidth
	//and used for line renderer configurations.
	//Just affects the smoothness of the line/rope.
    public float jointDistance;
	
	//The line renderer width
	//just affects the thickness of the line/rope
    public float ropeWidth;
	
	//The amount of vertex in each curve between 
    public int curveSamplePoints;
	
	//This will affect the rope/line movements.
	//It can be left as it is, as long as it looks natural.
    private float linearDrag;
	
	//The number of vertecies of this curve.
    private int vertexCount;
	
	//This variable is just to store reference of
	//the last vertex position, it is used by other scripts.
    public Vector3 ropeEndPosition;
	
	//This is a unique identification for each rope.
	//it is used by save/load game class.
    public string ropeID;
	
	//Calculates the length of the ropes.
	//Just the distance between position point 1 and point 4.
    public float ropeLength;
	
	//In case, the joints are not direct children of this game object
	//we need to check if its grandchildren too.
    public bool searchGrandChildren;

	//Reference to what type of line effect we are using.
    public string lineType;
	
	//Limits are used to make the rope movements look natural and realistic. 
    private float[] angleLimits;

	//This is used when rope is used as a normal line renderer to draw 
	//letters and level numbers. Choose none if it is used as a simple rope
	//when it is used as a line renderer, all the angle limits are deleted.
	//a line renderer should look like strait line.
    public bool doNotUseLimits;

	//If the line renderer is used to draw a letter, we assign a referene
	//to this variable for data  retrieval later.
    public LetterBehaviour ropeLetter;

    private void Start()
	{
        thisTransform = transform;
		
		//Get all the rope joints, 
        ropeJoints = ArrayManager.GetChildrenTransforms(thisTransform, true, searchGrandChildren);
		
		//Reference the line renderer component,
        lineRenderer = GetComponent<LineRenderer>();
		
		//calculate how many vertecies are going to be in the rope,
		//and set that in the line renderer.
        vertexCount = curveSamplePoints * (ropeJoints.Length - 2);
        lineRenderer.SetVertexCount(vertexCount);
        lineRenderer.sortingLayerName = "Floor";

        configureRope = false;
        RopeWidth();

        if (lineType == "slit")
		{
            linearDrag = 2.0f;
            jointDistance = DistanceDivider();
        }
        else
            linearDrag = 0.2f;

        if (lineType != "fearTail")
		{
            ChangeJointsDistance();
            ChangeRopeRigidBodys();

            if (!doNotUseLimits)
                DefineAngleLimits();
        }

        ActivateJointSprites(false);

        ropeLength = ropeJoints[0].position.y - ropeJoints[ropeJoints.Length - 1].position.y;

        if (ropeJoints[ropeJoints.Length - 1].GetComponent<Rigidbody2D>())
            ropeJoints[ropeJoints.Length - 1].GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-0.05f, 0.05f), 0));
    }

    private void Update()
	{
        DrawCurve();
    }

    private void ChangeRopeRigidBodys()
	{
        if (ropeJoints[ropeJoints.Length - 1].GetComponent<Rigidbody2D>() && linearDrag != ropeJoints[ropeJoints.Length - 1].GetComponent<Rigidbody2D>().drag)
		{
            for (int i = 0; i < ropeJoints.Length; i++)
			{
                if (ropeJoints[i].GetComponent<Rigidbody2D>())
                    ropeJoints[i].GetComponent<Rigidbody2D>().drag = linearDrag;
            }
        }
    }

    public void SpikesDeath()
	{
        for (int i = 0; i < transform.childCount; i++)
		{
            Transform jointTransform = transform.GetChild(i);
            Rigidbody2D jointRigidody = jointTransform.GetComponent<Rigidbody2D>();
            jointRigidody.isKinematic = false;
            jointRigidody.mass = 1;
            jointRigidody.gravityScale = 5;
        }
    }

    public IEnumerator ShrinkRope()
	{
        Collider2D[] ropeTriggers = GetComponentsInChildren<Collider2D>();

        foreach (Collider2D ropeTrigger in ropeTriggers)
            ropeTrigger.enabled = false;

        float ropeShrinkWidth = 0.1f;

        while (ropeShrinkWidth > 0)
		{
            SetRopeWidth(ropeShrinkWidth);
            yield return new WaitForFixedUpdate();
            ropeShrinkWidth -= 0.002f;
        }
    }

    public void SetRopeWidth(float width)
	{
        lineRenderer.SetWidth(width, width);
    }

    private void RopeWidth()
	{
        lineRenderer.SetWidth(ropeWidth, ropeWidth);
    }

    private void ChangeJointsDistance()
	{
        Vector2 hingeJointAnchor = new Vector2(0, jointDistance);

        if (ropeJoints[ropeJoints.Length - 1].GetComponent<HingeJoint2D>())
		{
            if (jointDistance != ropeJoints[ropeJoints.Length - 1].GetComponent<HingeJoint2D>().anchor.y)
			{
                for (int i = 2; i < ropeJoints.Length; i++)
				{
                    if (lineType != "slit" || lineType == "slit" && i != ropeJoints.Length - 1)
                        ropeJoints[i].GetComponent<HingeJoint2D>().anchor = hingeJointAnchor;
                }
            }
        }
    }

    private void ConfigureRope()
	{
        if (configureRope)
		{
            RopeWidth();
            ChangeJointsDistance();
            ChangeRopeRigidBodys();
            ActivateJointSprites(true);
        }
        else
            ActivateJointSprites(false);
    }

    private void ActivateJointSprites(bool condition)
	{
        if (ropeJoints[0].GetComponent<SpriteRenderer>() && ropeJoints[0].GetComponent<SpriteRenderer>().enabled != condition)
		{
            foreach (Transform joint in ropeJoints)
			{
                if (joint.GetComponent<SpriteRenderer>())
                    joint.GetComponent<SpriteRenderer>().enabled = condition;
            }
        }
    }

    private void DefineAngleLimits()
	{
        angleLimits = new float[6];
        angleLimits[0] = 40;
        angleLimits[1] = 15;
        angleLimits[2] = 10;
        angleLimits[3] = 5;
        angleLimits[4] = 2;
        angleLimits[5] = 0;

        for (int i = 0; i < angleLimits.Length; i++)
		{
            HingeJoint2D jointHinge = ropeJoints[i + 1].GetComponent<HingeJoint2D>();

            if (jointHinge)
			{
                jointHinge.useLimits = true;
                JointAngleLimits2D limit;
                limit = new JointAngleLimits2D();
                limit.max = angleLimits[i];
                limit.min = -angleLimits[i];
                jointHinge.limits = limit;
            }
        }
    }

    private void ConfigureRigidBodysSeparately()
	{
        rigidBodys = new Rigidbody2D[6];

        for (int i = 0; i < rigidBodys.Length; i++)
		{
            rigidBodys[i] = ropeJoints[i + 1].GetComponent<Rigidbody2D>();
            rigidBodys[i].gravityScale = i / 20f;
            rigidBodys[i].mass = 0.1f / (i + 1);
            rigidBodys[i].drag = 5f / (i + 1) * 2;
        }
    }

    private float DistanceDivider()
	{
        float distance = Vector3.Distance(ropeJoints[0].position, ropeJoints[ropeJoints.Length - 1].position);
        return distance / (ropeJoints.Length - 2);
    }

    private void DrawCurve()
	{
        Vector3 midPoint = Vector3.zero;
        Vector3 p1 = Vector3.zero;
        Vector3 p2 = Vector3.zero;

        for (int jointCounter = 0; jointCounter < ropeJoints.Length - 2; jointCounter++)
		{
            if (ropeJoints[jointCounter] == null || ropeJoints[jointCounter + 1] == null || ropeJoints[jointCounter + 2] == null)
                return;
			
            midPoint = 0.5f * (ropeJoints[jointCounter].position + ropeJoints[jointCounter + 1].position);
            p1 = ropeJoints[jointCounter + 1].position;
            p2 = 0.5f * (ropeJoints[jointCounter + 1].position + ropeJoints[jointCounter + 2].position);

            if (jointCounter == ropeJoints.Length - 3)
                p2 = ropeJoints[jointCounter + 2].position;

            Vector3 B = Vector3.zero;
            float t = 0;
            float partIndex = 1.0f / (curveSamplePoints + 1);

            if (jointCounter == ropeJoints.Length - 3)
                partIndex = 1.0f / (curveSamplePoints - 1.0f);

            for (int i = 0; i < curveSamplePoints; i++)
			{
                t = i * partIndex;
                B = (1 - t) * (1 - t) * midPoint + 2 * (1 - t) * t * p1 + t * t * p2;

                int newIndex = i + jointCounter * curveSamplePoints;
                lineRenderer.SetPosition(newIndex, B);

                if (newIndex == vertexCount - 1)
                    ropeEndPosition = B;
            }
        }
    }
}
