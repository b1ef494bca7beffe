/*
 * Builds the UV rectangles for a 1024-pixel face texture. Left eyes, then right eyes, then mouths
 * are stored in that order in uvQuads. textureSize is set in Awake and used by each rectangle.
 */
using UnityEngine;

[System.Serializable]
public class FaceManager : QuadManager
{
	public float eyeHeight;
	public float eyeWidth;
	public float mouthWidth;
	public float mouthHeight;
	public int leftEyes;
	public int rightEyes;
	public int mouths;
	
	public FaceManager (): base () {
		eyeHeight = 128f;
		eyeWidth = 100f;
		mouthWidth = 200f;
		mouthHeight = 128f;
		leftEyes = 16;
		rightEyes = 16;
		mouths = 8;
	}

	public override void Awake (){
		textureSize = 1024;
	}

	public override void Start (){
		base.Start ();
	}

	public override void MakeUVRects (){
		// With the default counts there are 16 + 16 + 8 = 40 quads.
		int total = leftEyes + rightEyes + mouths;
		uvQuads = new UVQuad[total];
		int count = 0;
		int edge = 0;
		int offset = 0;
		int i = 0;
		Rect rect= new Rect();
		edge = 0;
		offset = 0;
		int yCount = 0;
		// With the defaults, left eyes fill two columns of eight at x 0 and x 200, with rows 128
		// pixels apart. Reaching index 8 moves to the next column and restarts the rows.
		for (i = 0;i < leftEyes; i += 1){
			if ( i == 8 ) {
				edge = (int)( edge + eyeWidth * 2 );
				yCount = 0;
			}
			offset = (int)( yCount * eyeHeight );
			rect = new Rect ( edge , offset , eyeWidth , eyeHeight );
			uvQuads [count] = new UVQuad ();
			uvQuads [count].updateQuadFromRect ( rect , textureSize );
			count ++;
			yCount ++;
		}
		// Right eyes interleave with the left ones, starting at x 100 and then x 300.
		edge = (int)( eyeWidth );
		offset = 0;
		yCount = 0;
		for (i = 0;i < rightEyes; i += 1){
			if ( i == 8 ) {
				edge = (int)( edge + eyeWidth * 2 );
				yCount = 0;
			}
			offset = (int)( yCount * eyeHeight );
			rect = new Rect ( edge , offset , eyeWidth , eyeHeight );
			print ( rect.x + " | " + rect.y + " | " + edge + " . " + rect.width );
			uvQuads [count] = new UVQuad ();
			uvQuads [count].updateQuadFromRect ( rect , textureSize );
			count ++;
			yCount ++;
		}
		edge = 1024;
		offset = 0;
		yCount = 0;
		// Mouths form a single column against the right edge, at x 824 with the defaults, in eight
		// rows of 128.
		for (i = 0;i < mouths; i += 1){
			offset = (int)( i * mouthHeight );
			rect = new Rect ( edge - mouthWidth , offset , mouthWidth , mouthHeight );
			uvQuads [count] = new UVQuad ();
			uvQuads [count].updateQuadFromRect ( rect , textureSize );
			print ( "create rect" );
			count ++;
		}
		madeRects = true;
	}

	public override void Main (){
	}
}
